/*
 * Names JSON positions: inside an array or object, a property, not a property, or a value.
 */
using System.Reflection.Emit;

namespace LitJson
{
	internal enum Condition
	{
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value
	}
}
