using UnityEngine;

/// <summary>
/// Lazily creates one GameObject that survives scene loads, so objects parented to it outlive their
/// scene. Get creates it on first call, and created stops Create from making a second one.
/// </summary>
public static class PersistentAnchor
{
    private static Transform anchor;
    private static bool created = false;

    public static Transform Get()
    {
        if (!created)
            Create();
        return anchor;
    }

    public static void Create()
    {
        if (created)
            return;

        // The object is created on the first Get or Create call, in whatever scene is loaded at
        // that moment.
        GameObject obj = new GameObject("PersistentAnchor");
        GameObject.DontDestroyOnLoad(obj);
        anchor = obj.transform;
        created = true;
    }
}
