using System;

/// <summary>
/// Marks a context class whose bindable fields mirror a table row.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class TableObjectAttribute : Attribute
{
	public TableObjectAttribute(bool isTable)
	{
	}
}
