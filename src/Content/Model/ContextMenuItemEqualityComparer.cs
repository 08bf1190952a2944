/*
 * Equality comparers that ignore contents. The first treats any two objects of the same runtime
 * type as equal, the second matches dictionary pairs by Type key alone, and the third matches
 * types by full name, so same-named types from different assemblies count as equal.
 */
using System;
using System.Collections.Generic;

namespace ContentExplorer.Content.Model
{
	public class ContextMenuItemModelBaseTypeEqualityComparer : IEqualityComparer<object>
	{
		bool IEqualityComparer<object>.Equals(object x, object y)
		{
			return x.GetType() == y.GetType();
		}

		public int GetHashCode(object obj)
		{
			return obj.GetType().GetHashCode();
		}
	}

	public class ContextMenuItemCollectionDictionaryEqualityComparer : IEqualityComparer<KeyValuePair<Type, OwnedCommand>>
	{
		public bool Equals(KeyValuePair<Type, OwnedCommand> x, KeyValuePair<Type, OwnedCommand> y)
		{
			return x.Key == y.Key;
		}

		public int GetHashCode(KeyValuePair<Type, OwnedCommand> obj)
		{
			return obj.Key.GetHashCode();
		}
	}

	public class TypeNameEqualityComparer : IEqualityComparer<Type>
	{
		public bool Equals(Type x, Type y)
		{
			return x.FullName == y.FullName;
		}

		public int GetHashCode(Type obj)
		{
			return obj.FullName.GetHashCode();
		}
	}
}
