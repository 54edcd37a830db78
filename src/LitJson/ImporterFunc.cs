namespace LitJson
{
	// Used internally to store the delegates
	// that take just the serialized object.

	internal delegate object ImporterFunc (object input);
}
