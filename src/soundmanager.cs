/*
 * Plays BGM, voice and sound effects through AudioSource channels created in Start, one for each
 * soundchannelid below chmax. Each channel is wrapped in a soundch that tracks fades. Effect clips
 * are preloaded per directory by walking the enum named after it, while voice and BGM clips load
 * on every play. Update waits for scenemanager.m_standby, then applies the saved volumes and
 * starts any BGM requested earlier. After that it advances every channel's fade each frame.
 */
using UnityEngine;
using System.Collections.Generic;

//BGMはシーンをまたいでも保持する、レイヤーは１です
//あらかじめ普通に処理していいです


public class soundmanager : MonoBehaviour {

	/// <summary>
	/// Loads its clip by Resources path on construction. data is null when nothing of type
	/// AudioClip exists at that path.
	/// </summary>
	class sounddata{
		public int id;
        public AudioClip data;

        public sounddata(int _id, string path)
        {
            id = _id;

            data = Resources.Load(path) as AudioClip;

        }
	}

    private const float DEFAULT_BGMFADETIME = 0.5f;

    /// <summary>
    /// setDefaultVolume changes these. Each play starts its channel at the matching default.
    /// </summary>
    private static float DEFAULT_BGMVOLUME = 1.0f;
    private static float DEFAULT_VOICEVOLUME = 1.0f;
    private static float DEFAULT_SEVOLUME = 1.0f;
    private float _bgmvolume = DEFAULT_BGMVOLUME;
    private float _voicevolume = DEFAULT_VOICEVOLUME;
    private float _sevolume = DEFAULT_SEVOLUME;

    private float _currentbgmvolume = DEFAULT_BGMVOLUME;


    /// <summary>
    /// Keyed by enum value. The system list holds only the "system" directory; the other list holds
    /// whichever directory seName chose.
    /// </summary>
    static Dictionary<int,sounddata> _selist;

    static Dictionary<int, sounddata> _systemselist; 

    static sounddata _bgmdata;
    static sounddata _voicedata;

    class soundch
    {
        public enum chmode
        {
            none,
            fadein,
            fadeout,
            swapout
        }

        public AudioSource src;
        chmode mode = chmode.none;
        /// <summary>
        /// tmpvolume is the last applied volume before master scaling, and destvolume is the fade
        /// target. tmptime is the time elapsed in the fade, and desttime is its duration.
        /// </summary>
        float tmpvolume;
        float destvolume;
        float tmptime;
        float desttime;
        bool loop;

        /// <summary>
        /// Multiplies every channel's volume.
        /// </summary>
        public static float mastervolume = 1.0f;

        public AudioClip next;

        /// <summary>
        /// oneshot layers the clip over whatever is playing, while other channels replace their
        /// clip. Starting a play cancels any fade and resets the volume.
        /// </summary>
        public int play(AudioClip clip, soundchannelid ch, bool _loop, float _volume)
         {
			loop = _loop;
            mode = chmode.none;
            volume(_volume);
            
	        switch(ch){
		    case soundchannelid.oneshot:
			    src.PlayOneShot(clip);
			break;
			default:
	    	    src.clip = clip;
	    	    src.loop = loop;
	    	    src.Play();
	 	 	    break;
		    }

            return((int)ch);
        } 
        
     	public void volume(float vol){
     		tmpvolume = vol;
    	 	src.volume = vol * mastervolume;
     	}

    	public void fade(float volume, float time)
     	{
           	// Ignored if the target equals the target of a running fade or time is 0 or less;
           	// direction comes from comparing against the last set volume.
           	if((destvolume != volume || mode == chmode.none) && time > 0.0f){
    			destvolume = volume;
    			desttime = time;
    			tmptime = 0;
    			mode = (destvolume - tmpvolume > 0) ? chmode.fadein : chmode.fadeout;
    		}
     	}
    
    	/// <summary>
    	/// A timed stop fades toward destvolume, which update resets to 0 whenever a fade
    	/// completes.
    	/// </summary>
    	public void stop(float time)
     	{
    		if(time > 0.0f){
    			desttime = time;
    			mode = chmode.fadeout;
    		}else{
    			desttime = 0.0f;
    			mode = chmode.none;
    			src.Stop();
    		}
    		tmptime = 0;
    	}
    
    	/// <summary>
    	/// Interpolates linearly from tmpvolume. From 1 toward 0 over 0.5 s, after 0.25 s the
    	/// volume is 0.5 times master.
    	/// </summary>
    	public void update(float dt)
     	{
    		if(mode != chmode.none && src != null){
    			tmptime += dt;
    			if(tmptime >= desttime){
    				src.volume = destvolume * mastervolume;
    				tmpvolume = destvolume;
    				// Resetting the target to 0 makes a later stop(time) fade to silence.
    				destvolume = 0.0f;
    				tmptime = 0.0f;
    				mode = chmode.none;
    				
    				if(tmpvolume == 0.0f){
    					src.Stop();
    				}
    			}else{
    				float dif = destvolume - tmpvolume;
    				float progress = tmptime / desttime;
    				src.volume = (tmpvolume + (dif * progress)) * mastervolume;
    			}
    		}
    	}
    	
     }
     static soundch[] _soundchannel;
     
     static string _sename;
    
     static bool _bStandby = false;

    /// <summary>
    /// The system effects always load. A directory chosen through seName before Start loads as
    /// well.
    /// </summary>
    private void Start()
    {
        _selist = new Dictionary<int, sounddata>();

        _systemselist = new Dictionary<int, sounddata>();

        _soundchannel = new soundch[(int)soundchannelid.chmax];

        for (int i = 0; i < (int)soundchannelid.chmax; i++)
        {
            _soundchannel[i] = new soundch();
            _soundchannel[i].src = gameObject.AddComponent<AudioSource>();
        }

        seLoad("system");
        if (_sename != null)
        {
            seLoad(_sename);
        }

    }

    void Update()
    {
        // Runs once, on the first frame after the scene manager is ready.
        if (!_bStandby && scenemanager.m_standby)
        {            
			setVolume(soundtype.bgm,    scenemanager.readrecord().m_gamesetting.bgmvolume,true);
			setVolume(soundtype.se,     scenemanager.readrecord().m_gamesetting.sevolume,true);
			setVolume(soundtype.voice,  scenemanager.readrecord().m_gamesetting.sevolume,true);

			setVolume(soundtype.systemse,  scenemanager.readrecord().m_gamesetting.sevolume,true);

			_bStandby = true;
            // A BGM requested before standby is held and played here with its loop flag; bgmid
            // none means nothing is held.
            if (_reserveBGM != bgmid.none)
            {
				bgmPlay(_reserveBGM,_reserveLoop);
				_reserveBGM = bgmid.none;
            }
        }

		// Time.deltaTime scales with timeScale, so fades freeze while scenemanager.pause sets it
		// to 0.
		for(int i=0;i<(int)soundchannelid.chmax; i++){
	        _soundchannel[i].update(Time.deltaTime);
		}
    }

    public static void seName(string dirname){
 		// Reloads once Start has made the lists; before that, Start loads the stored name.
 		if(_sename != dirname && _selist != null){
     		seLoad(dirname);
     	}
     	
     	_sename = dirname;
    }

    /// <summary>
    /// Resolves the enum type by name, so "system" uses systemseid. Each value above 0 loads from
    /// sound/se/&lt;dir&gt;/&lt;name&gt;. Two members with the same value would make Add throw.
    /// </summary>
    public static void seLoad(string dirname)
    {
		System.Type type = System.Type.GetType(dirname + "seid");

		Dictionary<int,sounddata> _dictionary = (dirname == "system") ? _systemselist : _selist;

		if(_dictionary.Count > 0){
			_dictionary.Clear();
		}

        foreach (int id in System.Enum.GetValues(type))
        {
            if (id > 0)
            {
                string mypath;    

                mypath = "sound/se/" + dirname + "/" + System.Enum.GetName(type, id);

                sounddata data = new sounddata(id, mypath);

                _dictionary.Add(id, data);
            }
        }
    }

    /// <summary>
    /// The id must be above 0, because seLoad loads only those.
    /// </summary>
    public static int systemsePlay(systemseid id, soundchannelid ch = soundchannelid.oneshot)
    {
        AudioClip _clip = _systemselist[(int)id].data;

        _soundchannel[(int)ch].play(_clip, ch, false, DEFAULT_SEVOLUME);

        return ((int)ch);
    }
    
    public static int sePlay(int id, soundchannelid ch = soundchannelid.oneshot)
    {
        AudioClip _clip = _selist[id].data;

        _soundchannel[(int)ch].play(_clip, ch, false, DEFAULT_SEVOLUME);

        return ((int)ch);
    }

    /// <summary>
    /// Any previous voice is cut off immediately before the new clip loads.
    /// </summary>
    public static void voicePlay(voiceid id)
    {
        if (_voicedata != null)
        {
            _soundchannel[(int)soundchannelid.voice].stop(0);
        }


        string mypath = "sound/voice/" + System.Enum.GetName(typeof(voiceid), (int)id);

        _voicedata = new sounddata((int)id, mypath);

        _soundchannel[(int)soundchannelid.voice].play(_voicedata.data, soundchannelid.voice,false,DEFAULT_VOICEVOLUME);
    }

    static bgmid _reserveBGM;    
    static bool _reserveLoop;
    static bgmid _lastBGM;
    
    /// <summary>
    /// A repeat of the playing id is ignored; any other BGM is stopped at once and replaced. Before
    /// standby only the latest request is kept.
    /// </summary>
    public static void bgmPlay(bgmid id, bool bLoop = true){

		if(_bStandby){
			if(_bgmdata != null){
				if(_lastBGM == id){
					return;
				}
				bgmStop(0.0f);
			}
    	    string mypath = "sound/bgm/" + System.Enum.GetName(typeof(bgmid), (int)id);
        	_bgmdata = new sounddata((int)id, mypath);

    		_soundchannel[(int)soundchannelid.bgm].play(_bgmdata.data, soundchannelid.bgm, bLoop,DEFAULT_BGMVOLUME);
    		_lastBGM = id;
		}else{
			_reserveBGM = id;
			_reserveLoop = bLoop;
		}

    }

	public static void bgmStop(float time = 0){
		if(_bgmdata != null){
			_soundchannel[(int)soundchannelid.bgm].stop(time);
			// Clearing the data lets the same id play again.
			_bgmdata = null;
		}
	}

	public static void bgmRestart(){
		// Plays with loop on, whatever flag the last play used.
		bgmPlay(_lastBGM);
	}

	
    /// <summary>
    /// Before standby only the default changes, and only when setDefault is set. systemse changes
    /// no channel here.
    /// </summary>
    public static void setVolume(soundtype soundtype, float value,bool setDefault = false)
    {
    	if(_bStandby){
	        switch (soundtype)
	        {
	            case soundtype.bgm:
		            _soundchannel[(int)soundchannelid.bgm].volume(value);
	                break;
	            case soundtype.se:
	            	// The SE setting covers every channel from oneshot through loopse.
	            	for(int i=(int)soundchannelid.oneshot;i<=(int)soundchannelid.loopse;i++){
		            	_soundchannel[i].volume(value);
		            }
	                break;
	            case soundtype.voice:
	                _soundchannel[(int)soundchannelid.voice].volume(value);
	                break;
	            default:
	                break;
	        }
        }
        if (setDefault)
        {
            setDefaultVolume(soundtype, value);
        }
    }
    
    public static void setDefaultVolume(soundtype soundtype, float value){

       switch (soundtype)
        {
            case soundtype.bgm:
                DEFAULT_BGMVOLUME = value;
                break;
            case soundtype.se:
                DEFAULT_SEVOLUME = value;
                break;
            case soundtype.voice:
                DEFAULT_VOICEVOLUME = value;
                break;
            default:
                break;
        }
    }
}
