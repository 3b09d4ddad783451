/*
 * Collects stage route points at startup. Every block's route0, route1 and route2 children are
 * moved under the matching child of "route". Each of those three is then flattened into the static
 * m_routetrans, which getRoute returns once m_bInit is set.
 */
using UnityEngine;

public class stage : MonoBehaviour
{
    static public Transform[][] m_routetrans = new Transform[3][];
    static public bool m_bInit = false;

	// Use this for initialization
	void Start ()
    {
        var routeroot = this.transform.FindChild("route");
        var blocks = this.transform.FindChild("block");
        foreach(Transform block in blocks ){
            for(int i=0;i<3;i++){
                var routewk = block.FindChild("route" + i).transform;
                var setroot = routeroot.GetChild(i);
                var childcountmax = routewk.childCount;
                // Reparenting removes the child from routewk, so the count is read first and
                // GetChild(0) is taken each time.
                for (int j = 0; j < childcountmax; j++)
                {
                    routewk.GetChild(0).SetParent(setroot);
                }
            }
        }
        //中身を詰めちゃう
        for (int i = 0; i < 3; i++)
        {
            var setlist = routeroot.GetChild(i);
            m_routetrans[i] = new Transform[setlist.childCount];
            int count = 0;
            foreach (Transform obj in setlist)
            {
                m_routetrans[i][count] = obj;
                count++;
            }
        }
        m_bInit = true;
	}

	// Update is called once per frame
	void Update ()
    {
	}

    static public Transform[] getRoute(int no){
        return m_bInit ? m_routetrans[no] : null;
    }
}
