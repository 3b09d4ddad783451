/*
 * Tracks one map block's id, position and spawned object, with id -1 and no object meaning empty.
 */
using UnityEngine;

public class mapblockcontainer
{
    public int blockid;
    public GameObject blockobj;
    public int blockpos;
    public mapblockcontainer()
    {
        reset();
    }

    public void reset()
    {
        blockid = -1;
        blockobj = null;
    }

    public void destroy()
    {
        if (blockobj != null)
        {
            Object.Destroy(blockobj);
        }

        reset();
    }

    public void copy(mapblockcontainer src)
    {
        blockid = src.blockid;
        // Both containers then point to the same GameObject, so destroying either removes it for
        // both.
        blockobj = src.blockobj;
        blockpos = src.blockpos;
    }
}
