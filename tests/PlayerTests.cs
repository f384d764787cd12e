using UnityEngine;
using Xunit;

namespace ProjectAsteroid.Tests
{
    public class PlayerTests : SceneTest
    {
        [Fact]
        public void KeyboardInputHoldsMovesAndGivesJumpForTheFrameSpaceGoesDown()
        {
            var actions = Asset<CharacterActionsData>();
            Add<KeyboardInput>(new GameObject("Input"), ("actionsData", actions));

            Input.SetKey(KeyCode.W, true);
            Input.SetKey(KeyCode.Space, true);
            Run(1);
            Assert.True(actions.MoveForward);
            Assert.True(actions.Jump);

            Run(1);
            Assert.True(actions.MoveForward);
            Assert.False(actions.Jump);
        }
    }
}
