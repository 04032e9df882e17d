using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene for the process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // Each test starts from an empty scene on an Android device, and fails if a script threw.
    public abstract class SceneTest : IDisposable
    {
        protected SceneTest()
        {
            Engine.Reset();
            // The Java plug-in wrappers look their plug-in up once, on first use, as on a device.
            RuntimeHelpers.RunClassConstructor(typeof(RRAmazonAd).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(RREtcetera).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(RRMobileAssociatesAmazon).TypeHandle);
            // The first test of a run would see those lookups and their logs: each test sees only its own.
            Engine.DeviceCalls.Clear();
            Engine.Logs.Clear();
        }

        public void Dispose()
        {
            Assert.DoesNotContain(Engine.Logs, line => line.StartsWith("Exception"));
        }

        // The native side of a plug-in calling its manager by name.
        protected static void Native(Type manager, string method, object value)
        {
            Prime31.AbstractManager.initialize(manager);
            GameObject.Find(manager.ToString()).SendMessage(method, value);
        }

        // The game server stand-in, on a free port over a folder of its own.
        protected static readonly string ServerFolder = Directory.CreateTempSubdirectory("gameserver").FullName;
        protected static readonly string ServerUrl = StartServer();

        private static string StartServer()
        {
            int port = GameServer.FreePort();
            GameServer.Start(port, ServerFolder);
            return "http://127.0.0.1:" + port + "/";
        }

        protected static T Manager<T>() where T : Prime31.AbstractManager
        {
            Prime31.AbstractManager.initialize(typeof(T));
            return GameObject.Find(typeof(T).ToString()).GetComponent<T>();
        }
    }
}
