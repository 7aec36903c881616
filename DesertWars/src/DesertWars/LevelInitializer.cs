using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DraviBex.SharedLogic;
using DraviBex.SharedLogicBase;
using DraviBex.SharedLogicClient;
using UnityDI;

namespace DesertWars
{
    /// <summary>
    /// Loads the definitions and registers them, each list and dictionary by its type, then
    /// creates every shared-logic module with its default state and the CommandProcessor that
    /// runs their commands, then the purchaser with its store. A development build runs the debug
    /// commands.
    /// </summary>
    public class LevelInitializer
    {
        /// <summary>The battle level that LoadLevel loads.</summary>
        public string LevelName = "Desert_Cosmodrome";

        public void LoadLevel()
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(LevelName);
        }

        public void Init()
        {
            var container = ContainerHolder.Container;
            SharedLogicSettings.IsDebug = UnityEngine.Debug.isDebugBuild;
            var definitions = DefinitionsContainer.Load();
            container.RegisterInstance(this);
            container.RegisterInstance(definitions);
            container.RegisterInstance(definitions.Defs);
            foreach (var field in typeof(Definitions).GetFields())
                container.RegisterInstance(field.FieldType, field.GetValue(definitions.Defs));

            var modules = typeof(Definitions).Assembly.GetTypes()
                .Where(t => !t.IsAbstract && typeof(ISharedLogicModule).IsAssignableFrom(t))
                .Select(t => (ISharedLogicModule) Activator.CreateInstance(t))
                .ToList();
            foreach (var module in modules)
                container.RegisterInstance(module.GetType(), module);
            foreach (var module in modules)
                container.BuildUp(module);
            var done = new HashSet<object>();
            foreach (var module in modules)
                MakeDefaultState(module, done);

            container.RegisterInstance(new CommandProcessor(modules));
            container.Resolve<DesertWarsPurchaser>().Init();
        }

        /// <summary>
        /// A module's default state is made after those of the modules it depends on, since making
        /// it may add to theirs (a first car brings its weapon).
        /// </summary>
        private static void MakeDefaultState(ISharedLogicModule module, HashSet<object> done)
        {
            if (!done.Add(module))
                return;
            for (var type = module.GetType(); type != null; type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (field.GetValue(module) is ISharedLogicModule dependency)
                        MakeDefaultState(dependency, done);
            module.MakeDefaultState();
        }
    }
}
