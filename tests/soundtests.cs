/*
 * Checks the soundmanager's channels: the title's music at the saved volume and its timed fade,
 * effects and voices at the saved se volume, and switching music. channel() picks the
 * soundmanager's AudioSource by the number of the soundchannelid, so the enum order must match the
 * order of the components.
 */
using System;
using UnityEngine;
using Xunit;

public class soundtests : gametest
{
	static AudioSource channel(soundchannelid id)
	{
		return GameObject.Find("soundmanager").GetComponents<AudioSource>()[(int)id];
	}

	[Fact]
	public void the_music_asked_for_before_standby_plays_at_the_saved_volume_then_fades_out_and_stops()
	{
		presave(d => {
			d.m_gamesetting.bgmvolume = 0.4f;
			// The login bonus is put an hour ahead, so none is due when the title opens.
			d.m_gamesetting.nextlogintime = DateTime.Now.AddHours(1).ToBinary();
		});
		play("title", sceneid.title);
		AudioSource bgm = channel(soundchannelid.bgm);

		Assert.Equal("sound/bgm/bgm01", bgm.clip.name);
		Assert.True(bgm.isPlaying);
		Assert.True(bgm.loop);
		Assert.Equal(0.4f, bgm.volume);
		soundmanager.bgmStop(0.5f);
		host.frames(15);
		// Fifteen frames into the 0.5 second fade, the volume has dropped below the starting 0.4
		// but not yet reached zero. Twenty more frames stop the channel at volume 0.
		Assert.InRange(bgm.volume, 0.1f, 0.3f);
		Assert.True(bgm.isPlaying);
		host.frames(20);
		Assert.False(bgm.isPlaying);
		Assert.Equal(0, bgm.volume);
	}

	[Fact]
	public void sound_effects_and_voices_play_on_their_channels_at_the_saved_se_volume()
	{
		presave(d => d.m_gamesetting.sevolume = 0.6f);
		play("help", sceneid.help);

		soundmanager.systemsePlay(systemseid.decide);
		Assert.Equal("sound/se/system/decide", channel(soundchannelid.oneshot).m_lastOneShot.name);
		Assert.Equal(0.6f, channel(soundchannelid.oneshot).volume);
		// Names the folder that sePlay loads taro's effects from.
		soundmanager.seName("taro");
		soundmanager.sePlay((int)taroseid.treegrow, soundchannelid.se1);
		Assert.Equal("sound/se/taro/treegrow", channel(soundchannelid.se1).clip.name);
		Assert.Equal(0.6f, channel(soundchannelid.se1).volume);
		soundmanager.voicePlay(voiceid.k_goal);
		Assert.Equal("sound/voice/k_goal", channel(soundchannelid.voice).clip.name);
		Assert.Equal(0.6f, channel(soundchannelid.voice).volume);
	}

	[Fact]
	public void a_sound_folder_named_after_start_but_before_standby_is_loaded_at_once()
	{
		host.make("soundmanager").AddComponent<soundmanager>();
		// One frame lets the new soundmanager start before the folder is named.
		host.frames(1);
		soundmanager.seName("game");
		soundmanager.sePlay((int)gameseid.jump, soundchannelid.se1);

		Assert.Equal("sound/se/game/jump", channel(soundchannelid.se1).clip.name);
	}

	[Fact]
	public void the_same_music_again_carries_on_and_other_music_replaces_it()
	{
		play("title", sceneid.title);
		AudioSource bgm = channel(soundchannelid.bgm);
		AudioClip first = bgm.clip;

		soundmanager.bgmPlay(bgmid.bgm01);
		// Asking for the clip that is already playing keeps the same clip object.
		Assert.Same(first, bgm.clip);
		soundmanager.bgmPlay(bgmid.bgm02);
		Assert.Equal("sound/bgm/bgm02", bgm.clip.name);
		Assert.True(bgm.isPlaying);
	}
}
