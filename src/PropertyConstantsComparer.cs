/*
 * Equality comparers for two enums: each compares values with == and hashes to the enum's int
 * value, so equal values always get equal hashes.
 */
using System.Collections.Generic;

internal struct PropertySourceConstantsComparer : IEqualityComparer<PropertySourceConstants> 
{
	public bool Equals(PropertySourceConstants x, PropertySourceConstants y)
	{
		return x == y;
	}

	public int GetHashCode(PropertySourceConstants obj)
	{
		return (int)obj;
	}
}

internal struct PropertyConstantsComparer : IEqualityComparer<PropertyConstants> 
{
	public bool Equals(PropertyConstants x, PropertyConstants y)
	{
		return x == y;
	}
	
	public int GetHashCode(PropertyConstants obj)
	{
		return (int)obj;
	}
}
