/*
 * Follows letters from the mail mark on the bookkeeping screen into the letter scene, and tests
 * the letterstatus rules on their own. bookkeeping writes the given statuses into slots from 0 and
 * sets mailmark before opening the bookkeeping scene. mark reads the sprite on the second child of
 * "tombo".
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class lettertests : gametest
{
	static Sprite mark { get { return GameObject.Find("tombo").transform.GetChild(1).GetComponent<Image>().sprite; } }

	static void bookkeeping(params letterstatusid[] letters)
	{
		presave(d => {
			for(int i = 0; i < letters.Length; i++) {
				d.m_letter.set(i, letters[i]);
			}
			d.m_gamesetting.flag.set(settingflag.flagval.mailmark);
		});
		play("bookkeeping", sceneid.bookkeeping);
	}

	[Fact]
	public void the_mail_mark_opens_the_letters_and_a_click_shows_a_letter_and_marks_it_read()
	{
		// An unread letter in slot 0 and a read one in slot 1 give the "getmail" mark.
		bookkeeping(letterstatusid.receive, letterstatusid.readyet);
		Assert.Equal("getmail", mark.name);
		GameObject.Find("tombo").GetComponent<Button>().onClick.Invoke();
		Assert.True(host.until(() => host.settled(sceneid.letter)));

		Transform list = GameObject.Find("letterlist").transform;
		Assert.Equal(2, list.childCount);
		Transform unread = list.GetChild(0).Find("img");
		Assert.Equal("close", unread.GetComponent<Image>().sprite.name);
		Assert.Equal("open", list.GetChild(1).Find("img").GetComponent<Image>().sprite.name);
		// After five frames the unread letter is turned to scene_letter.m_rotate, which has a
		// non-zero z, and it returns to 0 once opened.
		host.frames(5);
		Assert.Equal(scene_letter.m_rotate, unread.eulerAngles);
		Assert.NotEqual(0, unread.eulerAngles.z);

		list.GetChild(0).GetComponent<Button>().onClick.Invoke();
		Assert.StartsWith("二つ目の場所", GameObject.Find("letterwindow/window/lettertext").GetComponent<Text>().text);
		Assert.Equal("open", unread.GetComponent<Image>().sprite.name);
		host.frames(5);
		Assert.Equal(0, unread.eulerAngles.z);
		// Opening the letter stores readyet for slot 0 and clears mailmark, since no new letter
		// remains.
		Assert.Equal(letterstatusid.readyet, scenemanager.readrecord().m_letter.get(0));
		Assert.False(scenemanager.readrecord().m_gamesetting.flag.check(settingflag.flagval.mailmark));
		GameObject.Find("letterwindow/window/closebutton").GetComponent<Button>().onClick.Invoke();
		Assert.Null(GameObject.Find("letterwindow/window"));
	}

	[Fact]
	public void the_mail_mark_shows_no_mail_when_none_is_held_and_all_read_when_none_is_new()
	{
		// mailmark is set but no letter is held, and the mark is still nomail, so the flag alone
		// does not pick it.
		bookkeeping();
		Assert.Equal("nomail", mark.name);

		host.begin(m_dir);
		bookkeeping(letterstatusid.readyet);
		Assert.Equal("readall", mark.name);
	}

	[Fact]
	public void a_letter_of_a_later_stage_is_given_alone_or_else_the_last_free_one_before_it()
	{
		letterstatus letters = new letterstatus();
		letters.set(1, letterstatusid.readyet);

		// With slot 1 already read, add(3) gives letter 3 and leaves slot 0 unowned; two letters
		// are owned and one is new. A second add(3) gives 2, the last free slot before 3, add()
		// gives 0, and add(1) returns -1 because no slot at or below 1 is free.
		Assert.Equal(3, letters.add(3));
		Assert.Equal(letterstatusid.notown, letters.get(0));
		Assert.Equal(2, letters.getOwnnum());
		Assert.True(letters.checkNewLetter());
		Assert.Equal(2, letters.add(3));
		Assert.Equal(0, letters.add());
		Assert.Equal(-1, letters.add(1));
	}
}
