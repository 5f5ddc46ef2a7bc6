/*
 * Checks the battle HUD's press icon. While held from MoveStart, its foreground grows from its own
 * size toward the background's over about a third of a second, and then the whole icon pulses. End
 * hides the icon and freezes its scale.
 */
using Play;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BattleHudTests : EngineTest
    {
        [Fact]
        public void HeldIconFillsOverAThirdOfASecondThenPulsesUntilReleased()
        {
            PressIconLogic icon = SceneBuilder.Build<PressIconLogic>("PressIcon");
            icon.PressIconBg.rectTransform.sizeDelta = new Vector2(200f, 200f);
            icon.PressIconFg.rectTransform.sizeDelta = new Vector2(100f, 100f);
            Assert.False(icon.gameObject.activeSelf);

            icon.MoveStart(new Vector2(50f, 60f));
            Host.RunFor(0.2f);
            float half = icon.PressIconFg.rectTransform.sizeDelta.x;
            // 0.2 s is 60% of a third of a second, so a linear fill from 100 to 200 would read
            // about 160.
            Assert.InRange(half, 150f, 190f);
            Assert.Equal(Vector3.one, icon.transform.localScale);

            Host.RunFor(0.4f);
            Assert.Equal(new Vector2(200f, 200f), icon.PressIconFg.rectTransform.sizeDelta);
            Assert.True(icon.transform.localScale.x > 1f);

            icon.End(false);
            Vector3 scale = icon.transform.localScale;
            Host.RunFor(0.2f);
            Assert.False(icon.gameObject.activeSelf);
            // The scale read right after End must stay the same while time runs, so no pulse
            // continues on the hidden icon.
            Assert.Equal(scale, icon.transform.localScale);
        }
    }
}
