/*
 * Sets the result background from the saved character by loading sera_bg or kani_bg from
 * Sprites/result/charbg onto the "bg" Image. It then resets this object's scale to 1 and its
 * anchored position to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class stageclear : MonoBehaviour
{

    string[] bgname = new string[] { "sera_bg", "kani_bg" };
    void Start()
    {
        // characterid indexes bgname directly, so only 0 and 1 are valid; any other value throws.
        string spritepath = string.Format("Sprites/result/charbg/{0}", bgname[scenemanager.readrecord().m_gamesetting.characterid]);
        Sprite sprite = Resources.Load<Sprite>(spritepath);
        GameObject pbg = this.transform.FindChild("bg").gameObject;
        pbg.GetComponent<Image>().sprite = sprite;

        this.transform.localScale = new Vector3(1, 1, 1);
        RectTransform rectTransform = GetComponent<RectTransform>();
        rectTransform.anchoredPosition = Vector2.zero;
    }

}
