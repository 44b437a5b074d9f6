/*
 * Tags a parameter with one property name, given at construction; AllowMultiple false allows a
 * single tag per parameter.
 */
using System;

namespace DorvoVan.UI.State.Infrastructure.Loading.Attributes;

[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false)]
public class DependsOnAttribute : Attribute
{
    public DependsOnAttribute(string propertyName)
    {
        PropertyName = propertyName;
    }
    
    public string PropertyName { get; }
}
