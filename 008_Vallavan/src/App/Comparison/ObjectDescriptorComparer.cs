/*
 * Orders two object descriptors by Id, Type, Name and ObjectId, and the first unequal field
 * decides. CompareObjectDescriptors uses the F# generic comparer for Id, Name and ObjectId, while
 * CompareObjectDescriptorsWith sends them through a comparer the caller passes in. Type is
 * compared directly as an enum in both.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Index;
using Vallavan.Syntax;

namespace App.Comparison;

internal static class ObjectDescriptorComparer
{
	/// <summary>
	/// Compares in this order: Id, then Type, then Name, then ObjectId. The first field that
	/// differs decides the result. A positive n that is passed in is returned as it is, and no
	/// field is compared.
	/// </summary>
	internal static int CompareObjectDescriptors(ObjectDescriptor @this, ObjectDescriptor obj, int n, Unit unitVar)
	{
		if (n > 0)
		{
			return n;
		}
		int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(LanguagePrimitives.GenericComparer, @this.Id, obj.Id);
		if (num < 0)
		{
			return num;
		}
		if (num > 0)
		{
			return num;
		}
		var c = LanguagePrimitives.GenericComparer;
		ObjectType type = @this.Type;
		ObjectType type2 = obj.Type;
		// (a > b) - (a < b) maps enum order onto -1, 0 or 1; for example, type 3 against type 1
		// gives 1 - 0 = 1.
		int num2 = ((type > type2) ? 1 : 0) - ((type < type2) ? 1 : 0);
		if (num2 < 0)
		{
			return num2;
		}
		if (num2 > 0)
		{
			return num2;
		}
		c = LanguagePrimitives.GenericComparer;
		FSharpValueOption<string> objectName = @this.Name;
		FSharpValueOption<string> objectName2 = obj.Name;
		// Name is an optional string; the value-option comparison ranks its cases first, so a
		// missing name sorts before a present one.
		int num3 = objectName.CompareTo((object)objectName2, c);
		if (num3 < 0)
		{
			return num3;
		}
		if (num3 > 0)
		{
			return num3;
		}
		c = LanguagePrimitives.GenericComparer;
		FSharpValueOption<int> objectId = @this.ObjectId;
		FSharpValueOption<int> objectId2 = obj.ObjectId;
		return objectId.CompareTo((object)objectId2, c);
	}

	/// <summary>
	/// Uses the same field order and the same early return on a positive n as
	/// CompareObjectDescriptors, but Id, Name and ObjectId go through comp.
	/// </summary>
	internal static int CompareObjectDescriptorsWith(IComparer comp, ObjectDescriptor @this, ObjectDescriptor objTemp, int n, Unit unitVar)
	{
		if (n > 0)
		{
			return n;
		}
		int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(comp, @this.Id, objTemp.Id);
		if (num < 0)
		{
			return num;
		}
		if (num > 0)
		{
			return num;
		}
		ObjectType type = @this.Type;
		ObjectType type2 = objTemp.Type;
		int num2 = ((type > type2) ? 1 : 0) - ((type < type2) ? 1 : 0);
		if (num2 < 0)
		{
			return num2;
		}
		if (num2 > 0)
		{
			return num2;
		}
		FSharpValueOption<string> objectName = @this.Name;
		FSharpValueOption<string> objectName2 = objTemp.Name;
		int num3 = objectName.CompareTo((object)objectName2, comp);
		if (num3 < 0)
		{
			return num3;
		}
		if (num3 > 0)
		{
			return num3;
		}
		FSharpValueOption<int> objectId = @this.ObjectId;
		FSharpValueOption<int> objectId2 = objTemp.ObjectId;
		// ObjectId comes last, so its comparison is returned whatever its sign.
		return objectId.CompareTo((object)objectId2, comp);
	}
}
