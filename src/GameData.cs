/*
 * Gives default values to the player's saved settings and progress in Unity's PlayerPrefs store
 * when the component starts, but only for keys that have no stored value yet. The keys cover
 * profile fields, audio, level choice, smiley and balloon totals, per-level scores, pack and theme
 * flags, and twenty achievement flags, so a returning player's saved values carry over from one
 * launch to the next. NoAds is the one exception: it is written on every start. Because every
 * default is set here, a key's value is only certain to exist once this Start has run.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Firebase;
using Firebase.Analytics;


/// <summary>
/// All the work happens once in Start. No state is kept in fields, and Update does nothing.
/// </summary>
public class GameData : MonoBehaviour{

    // Use this for initialization
    void Start(){
        
		
		// Each block guards one key. HasKey is true once any value has been saved, even 0, so
		// these blocks never overwrite existing data. For example, if KidName already holds a
		// name, the SetString below is skipped.
		if (!PlayerPrefs.HasKey("KidName"))
		{ 
				// This placeholder text is stored as the name until some other value is saved
				// under KidName.
				PlayerPrefs.SetString("KidName","ENTER KID NAME");
		}
		if (!PlayerPrefs.HasKey("KidAge"))
		{ 
				PlayerPrefs.SetInt("KidAge",0);
		}
		if (!PlayerPrefs.HasKey("KidAvatar"))
		{ 
				PlayerPrefs.SetInt("KidAvatar",0);
		}
		if (!PlayerPrefs.HasKey("TutorialComplete"))
		{ 
				PlayerPrefs.SetInt("TutorialComplete",0);
		}
		
		if (!PlayerPrefs.HasKey("Audio"))
		{ 
				// Audio is the only integer flag here whose default is 1 rather than 0.
				PlayerPrefs.SetInt("Audio",1);
		}
		
		
		if (!PlayerPrefs.HasKey("LevelToLoad"))
		{ 
				PlayerPrefs.SetInt("LevelToLoad",0);
		}
		if (!PlayerPrefs.HasKey("TotalSmilies"))
		{ 
				PlayerPrefs.SetInt("TotalSmilies",0);
		}
		
		if (!PlayerPrefs.HasKey("BestSmilies"))
		{ 
				PlayerPrefs.SetInt("BestSmilies",0);
		}
		if (!PlayerPrefs.HasKey("TotalBalloons"))
		{ 
				PlayerPrefs.SetInt("TotalBalloons",0);
		}
		if (!PlayerPrefs.HasKey("TotalHABalloons"))
		{ 
				PlayerPrefs.SetInt("TotalHABalloons",0);
		}
		
		// Per-level scores start at 0. Each key is checked on its own, so adding a new level key
		// fills in only that key on an existing install.
		if (!PlayerPrefs.HasKey("Score_Level_Alphabets"))
		{ 
				PlayerPrefs.SetInt("Score_Level_Alphabets",0);
		}
		if (!PlayerPrefs.HasKey("Score_Level_Numbers"))
		{ 
				PlayerPrefs.SetInt("Score_Level_Numbers",0);
		}
		if (!PlayerPrefs.HasKey("Score_Level_Animals"))
		{ 
				PlayerPrefs.SetInt("Score_Level_Animals",0);
		}
		if (!PlayerPrefs.HasKey("Score_Level_Flowers"))
		{ 
				PlayerPrefs.SetInt("Score_Level_Flowers",0);
		}
		if (!PlayerPrefs.HasKey("Score_Level_Stars"))
		{ 
				PlayerPrefs.SetInt("Score_Level_Stars",0);
		}
		
		if (!PlayerPrefs.HasKey("Score_Level_Fruits"))
		{ 
				PlayerPrefs.SetInt("Score_Level_Fruits",0);
		}
		
		if (!PlayerPrefs.HasKey("Score_Level_Christmas"))
		{ 
				PlayerPrefs.SetInt("Score_Level_Christmas",0);
		}
		
		
		// This line has no HasKey guard, so NoAds is 1 after every start, whatever value was
		// stored before.
		PlayerPrefs.SetInt("NoAds",1);
		
		
		// On a fresh install, the pack flags here and the theme flags below all start at 0.
		if (!PlayerPrefs.HasKey("Pack_Stars"))
		{ 
				PlayerPrefs.SetInt("Pack_Stars",0);
		}
		
		if (!PlayerPrefs.HasKey("Pack_Flowers"))
		{ 
				PlayerPrefs.SetInt("Pack_Flowers",0);
		}
		
		if (!PlayerPrefs.HasKey("Pack_Fruits"))
		{ 
				PlayerPrefs.SetInt("Pack_Fruits",0);
		}
		
		if (!PlayerPrefs.HasKey("Pack_Animals"))
		{ 
				PlayerPrefs.SetInt("Pack_Animals",0);
		}
		
		if (!PlayerPrefs.HasKey("Pack_Christmas"))
		{ 
				PlayerPrefs.SetInt("Pack_Christmas",0);
		}
		
		
		if (!PlayerPrefs.HasKey("Theme_Sunset"))
		{ 
				PlayerPrefs.SetInt("Theme_Sunset",0);
		}
		
		if (!PlayerPrefs.HasKey("Theme_MoonLight"))
		{ 
				PlayerPrefs.SetInt("Theme_MoonLight",0);
		}
		
		if (!PlayerPrefs.HasKey("Theme_Rainy"))
		{ 
				PlayerPrefs.SetInt("Theme_Rainy",0);
		}
		
		if (!PlayerPrefs.HasKey("Theme_Desert"))
		{ 
				PlayerPrefs.SetInt("Theme_Desert",0);
		}
		
		if (!PlayerPrefs.HasKey("Theme_Candy"))
		{ 
				PlayerPrefs.SetInt("Theme_Candy",0);
		}
		if (!PlayerPrefs.HasKey("Theme_Halloween"))
		{ 
				PlayerPrefs.SetInt("Theme_Halloween",0);
		}
		
		//Achievements
		if (!PlayerPrefs.HasKey("Achievement1"))
		{ 
				// Achievement1 through Achievement20 each default to 0 when missing. A new
				// achievement key needs its own guarded block here to get a default.
				PlayerPrefs.SetInt("Achievement1",0);
		}
		if (!PlayerPrefs.HasKey("Achievement2"))
		{ 
				PlayerPrefs.SetInt("Achievement2",0);
		}
		if (!PlayerPrefs.HasKey("Achievement3"))
		{ 
				PlayerPrefs.SetInt("Achievement3",0);
		}
		if (!PlayerPrefs.HasKey("Achievement4"))
		{ 
				PlayerPrefs.SetInt("Achievement4",0);
		}
		if (!PlayerPrefs.HasKey("Achievement5"))
		{ 
				PlayerPrefs.SetInt("Achievement5",0);
		}
		if (!PlayerPrefs.HasKey("Achievement6"))
		{ 
				PlayerPrefs.SetInt("Achievement6",0);
		}
		if (!PlayerPrefs.HasKey("Achievement7"))
		{ 
				PlayerPrefs.SetInt("Achievement7",0);
		}
		if (!PlayerPrefs.HasKey("Achievement8"))
		{ 
				PlayerPrefs.SetInt("Achievement8",0);
		}
		if (!PlayerPrefs.HasKey("Achievement9"))
		{ 
				PlayerPrefs.SetInt("Achievement9",0);
		}
		if (!PlayerPrefs.HasKey("Achievement10"))
		{ 
				PlayerPrefs.SetInt("Achievement10",0);
		}
		if (!PlayerPrefs.HasKey("Achievement11"))
		{ 
				PlayerPrefs.SetInt("Achievement11",0);
		}
		if (!PlayerPrefs.HasKey("Achievement12"))
		{ 
				PlayerPrefs.SetInt("Achievement12",0);
		}
		if (!PlayerPrefs.HasKey("Achievement13"))
		{ 
				PlayerPrefs.SetInt("Achievement13",0);
		}
		if (!PlayerPrefs.HasKey("Achievement14"))
		{ 
				PlayerPrefs.SetInt("Achievement14",0);
		}
		if (!PlayerPrefs.HasKey("Achievement15"))
		{ 
				PlayerPrefs.SetInt("Achievement15",0);
		}
		if (!PlayerPrefs.HasKey("Achievement16"))
		{ 
				PlayerPrefs.SetInt("Achievement16",0);
		}
		if (!PlayerPrefs.HasKey("Achievement17"))
		{ 
				PlayerPrefs.SetInt("Achievement17",0);
		}
		if (!PlayerPrefs.HasKey("Achievement18"))
		{ 
				PlayerPrefs.SetInt("Achievement18",0);
		}
		if (!PlayerPrefs.HasKey("Achievement19"))
		{ 
				PlayerPrefs.SetInt("Achievement19",0);
		}
		if (!PlayerPrefs.HasKey("Achievement20"))
		{ 
				PlayerPrefs.SetInt("Achievement20",0);
		}
		
		
	 }

    // Update is called once per frame
    void Update(){
    }
}
