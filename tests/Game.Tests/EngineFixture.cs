/*
 * Gives every engine test a freshly reset host, a fixed random seed and a temporary prefs file of
 * its own, and resets and deletes them again on dispose. Tests run one at a time because they all
 * share the static engine state.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts from an empty engine and a profile file of its own.</summary>
    public abstract class EngineTest : IDisposable
    {
        protected readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".json");

        protected EngineTest()
        {
            Host.Reset();
            // A fixed seed makes the random draws, such as lobby joins and rewards, the same on
            // every run.
            UnityEngine.Random.InitState(7);
            PlayerPrefs.FilePath = PrefsFile;
            Debug.EchoLevel = LogType.Exception;
        }

        public void Dispose()
        {
            Host.Reset();
            // The prefs file may never have been written, so it is deleted only if it exists.
            if (File.Exists(PrefsFile)) File.Delete(PrefsFile);
        }
    }
}
