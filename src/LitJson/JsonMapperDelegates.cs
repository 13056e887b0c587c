/*
 * Conversion callback shapes: exporters write a value to a JsonWriter, importers map an input to a
 * value, and a factory creates IJsonWrapper instances.
 */
using System;
using System.Linq.Expressions;


namespace LitJson
{
#region ExporterFunc delegates
	internal delegate void ExporterFunc (object obj, JsonWriter writer);
	public delegate void ExporterFunc<T> (T obj, JsonWriter writer);
#endregion


#region ImporterFunc delegates
	internal delegate Object ImporterFunc (Object input);
	public delegate TValue ImporterFunc<TJson, TValue> (TJson input);
#endregion
	 
	public delegate IJsonWrapper WrapperFactory ();

}
