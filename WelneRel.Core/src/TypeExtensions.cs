/*
 * Returns the assembly that defines a type, read through its TypeInfo.
 */
using System;
using System.Reflection;

namespace WelneRel.Core
{
    public static class TypeExtensions
    {
        public static Assembly GetAssembly(this Type type)
        {
            return type.GetTypeInfo().Assembly;
        }
    }
}
