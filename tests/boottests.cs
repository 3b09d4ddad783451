/*
 * Checks the boot path through the simulated host: start, then the ci splash, then the title. It
 * also checks how long the splash stays, and that start waits while the login wait is off. The
 * boot helper polls once a frame, recording each new current scene and timing the splash.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class boottests : gametest
{
	float _splash;

	/// <summary>
	/// The scenes in the order they became current; _splash is how long the splash stood shown.
	/// </summary>
	List<sceneid> boot(bool tapsplash)
	{
		List<sceneid> seen = new List<sceneid>();
		float shown = -1;
		host.open("start");
		host.until(() => {
			if(host.current != sceneid.invalid && (seen.Count == 0 || seen[seen.Count - 1] != host.current)) {
				seen.Add(host.current);
			}
			if(host.settled(sceneid.ci)) {
				if(shown < 0) {
					shown = Time.time;
				}
				if(tapsplash) {
					Input.Tap(Vector3.zero);
				}
				// Updated on every frame the splash is settled, so it ends as the time from its
				// first such frame to its last.
				_splash = Time.time - shown;
			}
			return host.settled(sceneid.title);
		});
		return seen;
	}

	[Fact]
	public void the_boot_goes_from_start_through_the_sign_in_answer_and_the_splash_to_the_title()
	{
		List<sceneid> seen = boot(false);

		Assert.Equal(new[] { sceneid.start, sceneid.ci, sceneid.title }, seen);
		Assert.InRange(_splash, 2.9f, 3.1f);
	}

	[Fact]
	public void a_tap_ends_the_splash_before_its_three_seconds()
	{
		boot(true);

		Assert.InRange(_splash, 0.0f, 0.1f);
	}

	[Fact]
	public void the_start_scene_waits_while_the_sign_in_has_not_answered()
	{
		host.open("start");
		host.frames(1);
		GameObject.Find("RankingScoreManager").SetActive(false);
		host.frames(120);

		Assert.Equal(sceneid.start, host.current);
		scene_start.setLoginWait(false);
		host.frames(10);
		Assert.Equal(sceneid.start, host.current);
		scene_start.setLoginWait(true);
		Assert.True(host.until(() => host.current == sceneid.ci, 60));
	}
}
