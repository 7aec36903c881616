/*
 * Stand-in for the UnityDI dependency-injection library (not on NuGet): a small working container.
 * Register/RegisterInstance keep one instance per type; Resolve hands it back (or creates and builds
 * up a concrete type); BuildUp fills every [Dependency] field of an object, walking its base types.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityDI
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class DependencyAttribute : Attribute
    {
    }

    public class Container
    {
        private readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        public Container RegisterInstance<T>(T instance) => RegisterInstance(typeof(T), instance);

        public Container RegisterInstance(Type type, object instance)
        {
            _instances[type] = instance;
            return this;
        }

        public T Resolve<T>() => (T) Resolve(typeof(T));

        public object Resolve(Type type)
        {
            if (_instances.TryGetValue(type, out var instance))
                return instance;
            foreach (var pair in _instances)
                if (type.IsAssignableFrom(pair.Key))
                    return pair.Value;
            if (type.IsAbstract || type.IsInterface || type.IsGenericType)
                return null;
            instance = Activator.CreateInstance(type, true);
            _instances[type] = instance;
            BuildUp(instance);
            return instance;
        }

        public void BuildUp(object target)
        {
            for (var type = target.GetType(); type != null && type != typeof(object); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (field.GetCustomAttribute<DependencyAttribute>() != null)
                        field.SetValue(target, Resolve(field.FieldType));
        }
    }

    public static class ContainerHolder
    {
        public static Container Container = new Container();
    }
}
