/*
 * Reflection helpers that search only the assembly declaring the given type, for derived classes
 * or for types assignable to it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class ReflectionHelper
{
  public static List<Type> GetAllSubclasses(this Type type)
    {
        Type[] types = type.Assembly.GetTypes();

        List<Type> subclasses = new List<Type>();

        foreach (Type t in types)
        {
            // IsSubclassOf excludes the type itself but includes indirect and abstract subclasses.
            if (!t.IsSubclassOf(type))
            {
                continue;
            }

            subclasses.Add(t);
        }
        return subclasses;
    }

    public static List<Type> GetAllImplementations(this Type interfaceType)
    {
        Type[] types = interfaceType.Assembly.GetTypes();

        List<Type> implementations = new List<Type>();

        foreach (Type type in types)
        {
            // IsAssignableFrom is true for the type itself, hence the skip; the result can also
            // contain derived interfaces and abstract classes.
            if (type == interfaceType)
            {
                continue;
            }

            if (!interfaceType.IsAssignableFrom(type))
            {
                continue;
            }

            implementations.Add(type);
        }

        return implementations;
    }
}
