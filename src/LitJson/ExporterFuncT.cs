namespace LitJson
{
	// Used when registering custom exporters.

	public delegate void ExporterFunc<T> (T obj,
	                                            JsonWriter writer);
}
