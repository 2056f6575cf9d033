/*
 * Keeps one persistent object that holds app-wide static state: the music and narration flags,
 * language, character, record mode, story text, and two AudioSources created in Awake for music
 * and sound effects. The music and dialog setters push each change at once to the music source or
 * to the current Page. The static helpers read inspector arrays from the surviving instance, so
 * they only work after its Awake has run; they catch failures and return -1, null or an empty
 * string. Awake sets ready, which Storytelling checks before it reads any text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Global : MonoBehaviour
{
    public float soundVolume = 1.0f;
    public AudioClip soundClip;
    public string StoryPath;

    public GameObject[] Characters;
    public string[] Names;

    public string[] Languages;


    public class UserNarration
    {
    	public string name;
    	public string path;
    }

    /// <summary>
    /// The first instance whose Awake ran; later copies destroy themselves.
    /// </summary>
    static Global _Global = null;

    /// <summary>
    /// Reference resolution that calculateFontSize scales against.
    /// </summary>
    public static float TargetWidth = 1280;
    public static float TargetHeight = 720;

    public static RecordManager rm = null;

    public static bool record = false;
    public static int currentRecord = -1;

    public static bool canRecord { get { return _canRecord; } }
    private static bool _canRecord = false;


    public static int character = 1;

    private static bool _dialog = true;
    public static int narration = 0;

    private static bool _music  = true;
    private static AudioSource soundAudio = null;
    private static AudioSource musicAudio = null;

    public static bool pause    = false;

    /// <summary>
    /// Holds the music flag that Set saved until recall restores it and clears it.
    /// </summary>
    public static bool? musicMemory = null;

    public static string language = "en";
    public static bool ready = false;
    public static Page page = null;
    [HideInInspector]
    public static string nextScene = "";

    public static List<UserNarration> userNarration = null;

    public static Dictionary<string, Dictionary<string, List<string>>> story = new Dictionary<string, Dictionary<string, List<string>>>();

    /// <summary>
    /// Setting this starts or stops the current page's track, which is how AudioMaster.SetNarration
    /// reaches the page.
    /// </summary>
    public static bool dialog {
    	get {
    		return _dialog;
    	}

    	set {
    		_dialog = value;

			if (page != null) {
				if (_dialog) {
					page.PlayTrack();
				} else {
					page.StopTrack();
				}
			}
    	}
    }

    /// <summary>
    /// The setter only starts or stops playback when a clip is loaded and the playing state differs
    /// from the new flag.
    /// </summary>
    public static bool music {
        get {
            return _music;
        }
        set
        {
            _music = value;

			if (musicAudio != null){
				if (musicAudio.clip != null) {
					if (_music) {
						if (!musicAudio.isPlaying){
							musicAudio.Play();
						}
					} else {
						if (musicAudio.isPlaying){
							musicAudio.Stop();
						}
					}
				}
			}
        }
    }

    /// <summary>
    /// Scales by the smaller axis ratio times 0.9. For example, at 1920x1080 both ratios are 1.5,
    /// so 26 becomes floor(26 × 1.35) = 35.
    /// </summary>
    public static int calculateFontSize (float target) {
        float currentRatioWidth  = (Camera.main.pixelWidth)/TargetWidth;
        float currentRatioHeight = (Camera.main.pixelHeight)/TargetHeight;

        float currentRatio = 1;

        if (currentRatioWidth < currentRatioHeight) {
            currentRatio = 0.90f*currentRatioWidth;
        } else {
            currentRatio = 0.90f*currentRatioHeight;
        }

        return Mathf.FloorToInt(target * currentRatio);
    }

    /// <summary>
    /// Writes the backing field directly, so the music source is neither started nor stopped here.
    /// </summary>
    public static void recall () {
    	if (musicMemory.HasValue) {
	    	_music = (bool)musicMemory;
	    	musicMemory = null;
	    }
    }

    void Awake()
    {
        // Duplicates that come with later scenes remove themselves, so the first instance keeps
        // its inspector data.
        if (_Global != null && _Global != this)
        {
            Destroy(this.gameObject);
            return;
        }

        _Global = this;

        DontDestroyOnLoad(this.gameObject);

        rm = this.GetComponent<RecordManager>();

        // The static sources are created only once, on the first instance, and survive scene loads
        // with it.
        if (musicAudio == null) {
            musicAudio = this.gameObject.AddComponent<AudioSource>();
        }

        if (soundAudio == null) {
            soundAudio = this.gameObject.AddComponent<AudioSource>();
            soundAudio.clip = soundClip;
            soundAudio.volume = soundVolume;
        }

        ready = true;
    }
    
    // Checks if the multiplatform application has authorization to record
    IEnumerator Start () {
    	// This only reads whether microphone access is already granted; it does not ask for it.
    	_canRecord = Application.HasUserAuthorization(UserAuthorization.Microphone);
        yield return null;
    }

    public static int CountCharacters () {
        try {
            return _Global.Characters.Length;
        } catch {
            Debug.LogError("Exception@CountCharacters");
            return -1;
        }
    }

    public static int CountLanguages () {
        try {
            return _Global.Languages.Length;
        } catch {
            Debug.LogError("Exception@CountLanguages");
            return -1;
        }
    }

    public static int GetLanguageId () {
        try {
            for (int i = 0; i < _Global.Languages.Length; i++) {
            	if (_Global.Languages[i] == language) {
            		return i;
            	}
            }

            return -1;
        } catch {
            Debug.LogError("Exception@GetLanguageId");
            return -1;
        }
    }

    public static GameObject getModel () {
        try {
            return _Global.Characters[character];
        } catch (Exception e) {
            Debug.LogWarningFormat("{0}@Global.getModel(): {1}", e.GetType().Name, e.Message);
            return null;
        }
    }

    /// <summary>
    /// Pads the text with newline-and-space lines until it has lineCount lines. For example, "a\nb"
    /// with lineCount 4 has 1 newline, so two padding lines are added.
    /// </summary>
    public static string checkText (string text, int lineCount = 0) {

        int found = 0;

        foreach (char c in text) {
            if (c == '\n') found++;
        }

        if ((lineCount > 0) && (found < lineCount-1)) {
            for (int i = found; i < lineCount-1; i++) {
                text = text + Environment.NewLine + " ";
            }
        }

        return text;
    }

    public static string getText (int page, int lineCount = 0) {
        try {
            // The story key is the chosen character's name in lower case; any failure yields an
            // empty string.
            string text = Story.getStory(_Global.Names[character].ToLower(), language, page);
            return checkText(text,lineCount);
        } catch (Exception e) {
            Debug.LogWarningFormat("{0}@Global.getText({1}): {2}", e.GetType().Name, page, e.Message);
            return "";
        }
    }

    public static void PlayMusic(AudioClip clip=null, bool loop=true) {
        if (musicAudio != null) {
            bool hasNew = clip != null;
            bool hasLoaded = musicAudio.clip != null;

            // A new clip replaces the loaded one when none is loaded or the names differ. A clip
            // with the same name only replays if music is on, and a null clip stops playback.
            if ((hasNew && hasLoaded && (musicAudio.clip.name != clip.name)) || (hasNew && (!hasLoaded))) {
                musicAudio.clip = clip;
		        musicAudio.loop = loop;
		        
                if (music) {
                    musicAudio.Play();
                }
            } else if (hasNew) {
   		        if (music) {
                    musicAudio.Play();
                }
            } else {
                musicAudio.Stop();
            }
        }
    }

    public static void StopMusic() {
        if (musicAudio != null) {
            musicAudio.Stop();
            musicAudio.clip = null;
        }
    }

    public static void PlaySound(AudioClip clip=null, bool loop=false) {
        if (soundAudio != null) {
        	// Effects play only while music is on and recording is off. A null clip replays
        	// whichever clip is already loaded.
        	if (music == true && record != true) {
	            if (clip != null && clip != soundAudio.clip) {
	                soundAudio.clip = clip;
			        soundAudio.loop = loop;
		        }

		        soundAudio.Play();
		    } else {
            	soundAudio.Stop();
            }
        }
    }

	public void StopSound() {
        if (soundAudio != null) {
            soundAudio.Stop();
		}
    }

    /// <summary>
    /// Only the music source has its volume set; passing music as false changes nothing.
    /// </summary>
    public static void SetVolume (float value, bool music = true) {
        if (music) {
            if (musicAudio != null) {
                musicAudio.volume = value;
            }
        }
    }

    /// <summary>
    /// Builds three entries named by RecordManager.FindFolder(1) to FindFolder(3). If any lookup
    /// throws, userNarration is left unchanged and false is returned.
    /// </summary>
    public static bool LoadNarrations () {
    	try {
	     	List<UserNarration> narrations = new List<UserNarration>();
    		while (narrations.Count < 3) {
	    		narrations.Add(new UserNarration());
    		}

			for (int i = 0; i < narrations.Count; i++) {
            	narrations[i].name = RecordManager.FindFolder(i+1);
			}

			userNarration = narrations;
		} catch {
			return false;
		}

		return true;
    }
}
