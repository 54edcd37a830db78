namespace LitJson
{
	// Used internally to store the delegates
	// that take just the serialized object and the JsonWriter.
	internal delegate void ExporterFunc (object obj,
	                                      JsonWriter writer);
}
