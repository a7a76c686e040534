// Marks the property of a row that is the table's key.
using System;

namespace PFramework.Cfg
{
    [AttributeUsage(AttributeTargets.Property)]
    public class EEKeyPropertyAttribute : Attribute
    {
    }
}
