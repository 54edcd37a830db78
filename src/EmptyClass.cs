/*
 * An empty class with a parameterless constructor and no other members.
 */
using UnityEngine;

class EmptyClass
{
	public EmptyClass ()
	{
	}
}
