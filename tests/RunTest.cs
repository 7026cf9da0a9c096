/*
 * Runs the built level until the bull passes a checkpoint, hits the person and ends on the hurdle.
 * At each stage it checks speed, ragdoll, blood, animations, sound and the game-over screen.
 */
using UnityEngine;
using Xunit;

public class RunTest : World {
	[Fact]
	public void TheBullPassesTheCheckpointKnocksThePersonOverAndEndsOnTheHurdle() {
		GameController game = Level.Build();
		Bear bear = game.Bull.GetComponent<Bear>();
		GameObject person = GameObject.Find("Person");
		Rigidbody body = GameObject.Find("Spine").GetComponent<Rigidbody>();

		Until(() => bear.speedincrement > 0);
		Assert.Equal(3f, bear.speedincrement);

		Until(() => game.killscore == 1);
		Assert.Equal("1", game.killtext.text);
		Assert.False(body.isKinematic);
		Assert.Equal(1, person.GetComponent<Way_Points>().currentNode);
		Assert.NotNull(GameObject.Find("Blood(Clone)"));
		// Run rounds seconds to frames, so 0.55 s is 33 frames. By then the blood is gone but the
		// spine is still loose, and 30 more frames make it kinematic again.
		Run(0.55f);
		Assert.Null(GameObject.Find("Blood(Clone)"));
		Assert.False(body.isKinematic);
		Run(0.5f);
		Assert.True(body.isKinematic);
		Assert.Equal("Move_Sprint450", person.animation.playing);

		Until(() => Constants.isGameOver);
		Assert.Equal("BullSitting", game.Bull.animation.playing);
		Assert.Contains("PlayOneShot gameover", Engine.Recorded);
		// The game-over screen appears between 54 and 63 frames after the game ends.
		Run(0.9f);
		Assert.False(game.gameover.activeSelf);
		Run(0.15f);
		Assert.True(game.gameover.activeSelf);
		Assert.Equal("1", game.gameovertextkill.text);
		Assert.Equal(game.scoretext.text, game.gameoverscore.text);
		Assert.Equal(game.score, PlayerPrefs.GetFloat("HighScore"));
		Assert.True(game.newtag.activeSelf);
	}
}
