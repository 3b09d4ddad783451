/*
 * Declares the game's shared enums and one event interface. Entries named max come after the real
 * entries, so their value is the count of those entries, and bitmask enums combine single bits
 * into masks. Several enums are cast to int and used as indices or flag positions by the scene and
 * manager code.
 */
using GoogleMobileAds.Api;

internal class ad
{
}

/// <summary>
/// invalid is 0, the enum's default; max equals 13, one past firstplay.
/// </summary>
public enum sceneid
{
	invalid,
	start,
	ci,
	game,
	title,
	taro,
	bookkeeping,
	shop,
	lithograph,
	help,
	letter,
	goal,
	firstplay,
	max,
}

public enum gameseq
{
	init,
	warmup,
	fadeinwait,
	startdemo,
	play,
	clearresultstart,
	clearresultwait,
	clearresultdisp,
	continuestart,
	continuewait,
	resultstart,
	resultwait,
	resultend,
	resultendfall,
	retrystart,
	retrywait,
	retryend,
	retryendfall,
	waitadmovie,
	end,
	max,
}

/// <summary>
/// max equals 7, the number of UI parameters.
/// </summary>
public enum uiparameterid
{
	coin,
	mana,
	egg,
	floor,
	crimbdist,
	distcountdown,
	level,
	max,
}

/// <summary>
/// Cast to int and used as keys into the record's bookkeeping values. The trailing numbers mark
/// entries 5, 10 and 15, and max equals 16.
/// </summary>
public enum bookkeepingid
{
	maxdistance,
	maxfloor,
	growth,
	totaldistance,
	onetimedistance,
	coin,//5
	mana,
	egg,
	totalcoin,
	totalmana,
	totalegg,//10
	lithograph,
	totalbarrier,
	totalhbarrier,
	totalwing,
	totalmaseki,//15
	max,
}
/// <summary>
/// tombo is 1; the tombo script clears this entry once its mail icon is set.
/// </summary>
public enum bookkeepinginit
{
	scene,
	tombo,
	max,
}

/// <summary>
/// State bits are 0 to 13 and debug bits 28 to 30. Masks are combinations tested for any set bit.
/// </summary>
public enum conditionflag
{
	/// <summary>
	/// No bits set.
	/// </summary>
	null0			= 0,
	// firsthit
	usehelper0		= 1 << 0,
	usehelper1		= 1 << 1,
	usehelper2		= 1 << 2,
	usehelper3		= 1 << 3,
	usehelper4		= 1 << 4,
	usehelper5		= 1 << 5,
	usehelper6		= 1 << 6,
	pauserotate		= 1 << 7,
	// state		
	dead			= 1 << 8,
	clear			= 1 << 9,
	clearaction		= 1 << 10,
	slipcancel		= 1 << 11,
	akeruyukumo		= 1 << 12,
	akeruki			= 1 << 13,
	// debugflag	
	dbgenemyhitoff	= 1 << 28,
	dbgitemhitoff	= 1 << 29,
	dbgmaphitoff	= 1 << 30,
	
	// mask
	disableenemyhit	= (dead | clear | usehelper2 | usehelper3 | usehelper4 | dbgenemyhitoff),		// no hit
	disablemaphit	= (dead | clear | usehelper2 | usehelper3 | usehelper4 | dbgmaphitoff) ,// no through
	/// <summary>
	/// Adds slipcancel to the map mask and reuses the map debug bit instead of having a debug bit
	/// of its own.
	/// </summary>
	disableslip		= (dead | clear | usehelper2 | usehelper3 | usehelper4 | slipcancel | dbgmaphitoff),		// no slip
	/// <summary>
	/// Does not include the helper bits, unlike the hit and slip masks.
	/// </summary>
	disablerotate	= (dead | clear | pauserotate),							// no rotate
	disableaction	= (dead | clear | usehelper3),					// no action
	disableitemhit	= (dead | clear | dbgitemhitoff),		// no hit
	disablegauge	= (clear),								// no gauge
	disabledistcount = (dead),								// no distance count
	
	// demoflag
	// warp
	warp			= (1 << 3),
	barrier			= (1 << 0 | 1 << 1),

	floater			= (1 << 5 | 1 << 6),
}

public enum hitoperation
{
	set,
	clear,
	check,
}

public enum cameraaction
{
	none,
	
	start,
	accel,
	accel2,
	jump,
	warp,
	fall,
	dead,
	sliding,
	
	startdemo1,
	startdemo2,
	startdemo3,
	startdemo4,
	startdemo5,
	
	nextstart,
}

public enum itemtype
{
	p_00,
	p_01,
	p_02,

	h_00,
	h_01,
	h_02,
	h_03,
	h_04,
}

public enum characterid
{
	kawazusan,
	taro,
	tombo,
}

/// <summary>
/// Values are compared with the saved character id; sailor is 0 and kanikama is 1.
/// </summary>
public enum playerid
{
	sailor,
	kanikama,
}

/// <summary>
/// moveleft, moveup and moveright are -1, 0 and 1, so the value doubles as a horizontal sign. stop
/// then continues from 2, wait is 13 and max is 15.
/// </summary>
public enum playerstate
{
	// move
	moveleft = -1,
	moveup = 0,
	moveright = 1,
	stop,
	hold,
	
	fall,
	fallstop,
	
	jump,
	jump2,
	
	dead,
	dead2,
	sliding,
	
	start,
	fly,

	// taro
	wait,
	wait2,
	max,
}

public enum playerhit
{
	up,
	down,
	left,
	right,
	
	slip,
}

public enum scenetype
{
	prev,
	current,
	back,
	next,
	max,
}

public enum shoptalkid
{
	greeting,
	thanks,
	notenough,
	max,
}

public enum taroinit
{
	scene,
	max,
}

public enum titleinit
{
	scene,
	max,
}

public enum startinit
{
	scene,
	max,
}

public enum gameinit
{
	map,
	item,
	ui,
	enemy,
	itemeffect,
	player,
	scene,
	max,
}

public enum shopinit
{
	scene,
	max,
}

public enum ciinit
{
	scene,	
	max,
}

public enum lithographinit
{
	scene,
	max,
}

public enum helpinit
{
	scene,
	max,
}

public enum goalinit
{
	scene,
	max,
}

public enum flickdir
{
	none,
	up,
	down,
	left,
	right,
}

public enum helppageid
{
	mainmenu,
	sound,
	tutorial,
	credits,
	max,
}

public enum gameseid
{
	none,
	barricadehit,
	barrierdamage,
	barrierget,
	eggget,
	enemyhit0,
	feverget,
	helperget,
	itemget,
	jump,
	landing,
	managet,
	moneyget,
	move,
	objthrough,
	slide,
	sliding,
	warpget,
	warping,
	crow,
	thunder,
	ufo,
	meteor,
}

public enum mapeffectid
{
	none,
	leaf1,
	leaf2,
	leaf3,
}

public enum playereffectid
{
	accel,
	foot,
}

public enum itemeffetid
{
	eff_p00,
	eff_p01,
	eff_p02,
	max,
}

public enum enemyeffectid
{
	none,
	shk_ins,
	shk_ufo,
}

public enum enveffectid
{
	none,
	lea_rep,
	inf,
}

public enum effecttypeid
{
	autodetect,
	particle,
	billboard,
	uisprite,
}

public enum taroseid
{
	none,
	treegrow,
}

public enum lithoseid
{
	none,
	put,
	eff,
	eff2,
}

public enum litho_pageid
{
	hana,
	kawa,
	max,
}

public enum litho_talkid
{
	greet,
	greetcomplete,
	confirm,
	complete0,
	complete1,
	max,
}

public enum letterstatusid
{
	notown,
	receive,
	readyet,
}

public enum soundtype
{
	systemse,
	se,
	bgm,
	voice,
	
	max,
}

public enum enemyid
{
	ufo,
	clowd,
	ufored,
	meteo,
	thunder,
	max,
}


public enum levelelements
{
	barricade,
	map,
	enemy,
}

/// <summary>
/// Each object kind has one bit so a level cell can hold several at once.
/// </summary>
public enum levelobject
{
	null0		= 0,
	branch		= 1 << 0,
	branchbelt	= 1 << 1,
	hole		= 1 << 2,
	clack		= 1 << 3,
	ufo			= 1 << 4,
	thunder		= 1 << 5,
	crow		= 1 << 6,
	meteo		= 1 << 7,
	clowd		= 1 << 8,

	/// <summary>
	/// hole 4 plus clack 8 gives 12.
	/// </summary>
	barricademap	= (hole | clack),	// map obstacles
}

public enum fadestate
{
	none,
	fadeoutinit,
	fadeout,
	fadeend,
	fadeininit,
	fadein,
	black,									// for start demo black screen
	screenlock,
}

public enum voiceid {
	none,
	s_dead1,
	s_dead2,
	s_dead3,
	s_fever,
	s_goal,
	s_levelup,
	k_dead1,
	k_dead2,
	k_dead3,
	k_fever,
	k_goal,
	k_levelup,
	s_omedetou,
}

public enum gamevoiceid
{
	none,
	dead,
	fever,
	goal,
	levelup,
}

public enum litho_effect
{
	off,
	Kir,
	All,
	Bar,
}

public enum buttonmode {
	off,
	grow,
	continuegame,
}

public enum shopresult {
	none,
	greeting,
	ok,
	error,
	helperfull,
	manafull,
	notenoughcoin,
}

/// <summary>
/// The first seven entries are item ids and max equals 7. takei is 8, past the counted range. The
/// ownmax entries are limits rather than ids: 990 for helpers, 99999999 for coin and mana, and 999
/// for eggs.
/// </summary>
public enum stockitemid {
	nbarrier,
	hbarrier,
	wing,
	maseki,
	coin,
	mana,
	egg,
	max,
	takei,
	
	helperownmax	= 990,
	coinownmax		= 99999999,
	manaownmax		= 99999999,
	eggownmax		= 999,
}

/// <summary>
/// chmax equals 6, the number of channels.
/// </summary>
public enum soundchannelid {
	oneshot,
	se1,
	se2,
	loopse,
	bgm,
	voice,
	chmax,
	
	/// <summary>
	/// semax equals 4, counting the channels oneshot through loopse.
	/// </summary>
	semax	= (loopse + 1),
}

public enum bgmid {
	none,
	bgm00,
	bgm01,
	bgm02,
	jingle01,
}

public enum systemseid {
	none,
	cancel,
	cursor,
	decide,
	kaeru,
	ng,
	ok,
	windowclose,
	windowopen,
	enter,
}

public enum mailstatus
{
	nomail,
	getmail,
	readall,
}

public enum purchEvent
	{
	none = 0,
	started,
	cancel,
	error,
	succes,
};

/// <summary>
/// max equals 3, the number of ad providers listed.
/// </summary>
public enum advertiseid
{
	AMoAd = 0,
	iMobile,
	NendAd ,
	max,
};

public enum AdsEvent
{
	none = 0,
	start,
	error,
	showing,
	cancel,
	click,
	skip,
	alldone,
	done,
};

/// <summary>
/// Extending IEventSystemHandler lets Unity's ExecuteEvents deliver these calls to any component
/// that implements them.
/// </summary>
public interface IEffectMessage : UnityEngine.EventSystems.IEventSystemHandler
{
	void effplay();
	void effstop();
	void effspeed(float s);
	void effse();
	void effalpha(float ratio);
	void efffadeout(float time);
	void efffadeoutquit();
	void effdisp(bool sw);
}
