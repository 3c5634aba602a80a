/*
 * Defines the control contract, a MonoBehaviour base whose setup runs through overridable hooks,
 * and the application-wide container. Factories create or mount controls, and the base turns
 * Initialize into OnAwake and the engine's Start message into OnStart. The container registers
 * each type in this assembly that carries RegisterAttribute under its key and service type, plus
 * one Runtime instance that every resolver of IRuntime shares.
 */
using System.Reflection;
using Autofac;
using UnityEngine;

namespace Common._3dpControl
{
    public interface IControl
    {
    }

    public interface IControlFactory
    {
        IControl Create();
        IControl Mount(GameObject control);
    }

    public class Control : MonoBehaviour, IControl
    {
        internal void Initialize() => OnAwake();
        void Start() => OnStart();
        protected virtual void OnAwake()
        {
        }
        protected virtual void OnStart()
        {
        }
        protected virtual void OnDestroy()
        {
        }
    }

    public static class DependencyInjection
    {
        public static IContainer Container { get; } = Build();

        static IContainer Build()
        {
            var builder = new ContainerBuilder();
            foreach (var type in typeof(DependencyInjection).Assembly.GetTypes())
                foreach (var register in type.GetCustomAttributes<RegisterAttribute>())
                    builder.RegisterType(type).Keyed(register.Key, register.Type);
            builder.RegisterInstance<IRuntime>(new Runtime());
            return builder.Build();
        }
    }
}
