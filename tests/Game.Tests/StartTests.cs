/*
 * Drives the whole program through a scripted text session, then checks that the camera follower
 * keeps the offset it had on its first frame. Both tests advance the engine only through Host.
 */
using System.IO;
using Play;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests : EngineTest
    {
        [Fact]
        public void PlayRunsFramesAndEndsOnQuit()
        {
            StringWriter output = new StringWriter();
            // 'quit' ends the session, so the trailing 'frames 5' never runs. The 3 frames plus
            // those of 'wait 1' make the 53 asserted.
            int code = Program.Run(new StringReader("frames 3\nwait 1\nnonsense\nquit\nframes 5\n"), output);

            Assert.Equal(0, code);
            Assert.Equal(53, Time.frameCount);
            Assert.Contains("unknown command 'nonsense'", output.ToString());
            Assert.EndsWith("bye after 53 frames", output.ToString().Trim());
        }

        [Fact]
        public void CameraFollowsItsTargetAtTheOffsetItStartedWith()
        {
            MyCameraFollow follow = SceneBuilder.Build<MyCameraFollow>("Main Camera");
            Transform target = follow.transform.Find("target_T");
            follow.transform.position = new Vector3(0f, 10f, -5f);
            target.SetParent(null);
            target.position = new Vector3(1f, 0f, 1f);
            Host.Frame();

            target.position = new Vector3(4f, 0f, 3f);
            Host.Frame();

            // The offset is (0,10,-5) minus (1,0,1), which is (-1,10,-6). Added to (4,0,3) it
            // gives (3,10,-3).
            Assert.Equal(new Vector3(3f, 10f, -3f), follow.transform.position);
        }
    }
}
