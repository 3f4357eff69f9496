// Stand-in for Zenject, the dependency-injection library: instances bound to their contract are
// injected into [Inject] fields, then [Inject] methods, private ones and those of base classes included.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Zenject
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Method)]
    public class InjectAttribute : Attribute { }

    public class DiContainer
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        public void BindInstance<TContract>(TContract instance) => instances[typeof(TContract)] = instance;

        public void InjectGameObject(GameObject gameObject)
        {
            foreach (MonoBehaviour behaviour in gameObject.GetComponentsInChildren<MonoBehaviour>())
            {
                Inject(behaviour);
            }
        }

        public void Inject(object injectable)
        {
            List<Type> types = new List<Type>();
            for (Type type = injectable.GetType(); type != null; type = type.BaseType)
            {
                types.Insert(0, type);
            }
            foreach (FieldInfo field in types.SelectMany(type => type.GetFields(Members)).Where(field => field.IsDefined(typeof(InjectAttribute))))
            {
                field.SetValue(injectable, Resolve(field.FieldType));
            }
            foreach (MethodInfo method in types.SelectMany(type => type.GetMethods(Members)).Where(method => method.IsDefined(typeof(InjectAttribute))))
            {
                object[] args = method.GetParameters().Select(parameter => Resolve(parameter.ParameterType)).ToArray();
                method.Invoke(injectable, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }

        private object Resolve(Type contract) =>
            instances.TryGetValue(contract, out object instance) ? instance : throw new InvalidOperationException($"Unable to resolve {contract}");
    }
}
