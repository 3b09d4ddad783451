using UnityEngine;
using UnityEngine.UI;

public class stageclear : MonoBehaviour
{

    string[] name = new string[] { "sera_bg", "kani_bg" };
    void Start()
    {
        // characterid indexes name directly, so only 0 and 1 are valid; any other value throws.
        string spritepath = string.Format("Sprites/result/charbg/{0}", name[scenemanager.readrecord().m_gamesetting.characterid]);
        Sprite scene = Resources.Load<Sprite>(spritepath);
        GameObject pbg = this.transform.FindChild("bg").gameObject;
        pbg.GetComponent<Image>().sprite = scene;

        this.transform.localScale = new Vector3(1, 1, 1);
        RectTransform rectTransform = GetComponent<RectTransform>();
        rectTransform.anchoredPosition = Vector2.zero;
    }

}
