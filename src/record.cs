/*
 * Keeps the whole savedata aggregate in PlayerPrefs under the single key savedata. prefsave
 * binary-serializes an object and stores it as a Base64 string, and prefload reverses that. load
 * builds a fresh savedata with new parts when nothing is stored yet.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;


[System.Serializable()]
public class savedata{
	public letterstatus m_letter;
	public stockitem m_stockitem;
	public bookkeepingdata m_bookkeeping;
	public gamesetting m_gamesetting;
	public lithhographdata m_lithograph;
}

public class record : MonoBehaviour {

	public static bool prefsave<T>(string prefKey, T serializableObject)
	{
	    MemoryStream memoryStream = new MemoryStream();
	    BinaryFormatter binaryFormatter = new BinaryFormatter();
	    binaryFormatter.Serialize(memoryStream, serializableObject);
	    
	    // Base64 is used because PlayerPrefs holds strings, not bytes.
	    string base64Str = System.Convert.ToBase64String(memoryStream.ToArray());
	    
        try{
		    PlayerPrefs.SetString(prefKey, base64Str);
        }catch(PlayerPrefsException){
            // A failed store returns false instead of throwing.
            return false;
        }
	    return true;
	}

	public static T prefload<T>(string prefKey)
	{
	    if(!PlayerPrefs.HasKey(prefKey)){
	        // A missing key gives default(T), which is null for a class.
	        return default(T);
	    }

	    BinaryFormatter binaryFormatter = new BinaryFormatter();
	    string str = PlayerPrefs.GetString(prefKey);
	    MemoryStream memoryStream = new MemoryStream(System.Convert.FromBase64String(str));
	    T serializableObject = (T)binaryFormatter.Deserialize(memoryStream);

	    return serializableObject;
	}

	public static void save(savedata data)
	{
		record.prefsave("savedata",data);
		// Writes the preferences to disk now rather than waiting for the application to quit.
		PlayerPrefs.Save();
	}

	public static savedata load()
	{
		savedata data = null;

		if(PlayerPrefs.HasKey("savedata")){
			data = prefload<savedata>("savedata");
		}else{
			data = new savedata();
			data.m_letter = new letterstatus();
			data.m_stockitem = new stockitem();
			data.m_bookkeeping = new bookkeepingdata();
			data.m_gamesetting = new gamesetting();
			data.m_lithograph = new lithhographdata();
		}

		return data;
	}

}
