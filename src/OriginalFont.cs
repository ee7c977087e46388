/*
 * Derives from NObject, adding a resource_path field and an empty virtual LoadData that derived
 * classes may override.
 */
using UnityEngine;

public class OriginalFont : NObject
{
    protected string resource_path;

    public virtual void LoadData()
    {
    }
}
