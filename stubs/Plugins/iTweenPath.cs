// Stand-in for iTween's path component, written from its caller (FairyPath): a component holding a named path
// (pathName, nodes); iTweenPath.GetPath(name) gives the nodes of the path of that name in the scene.
using System;
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	static readonly List<iTweenPath> paths = new List<iTweenPath>();

	void Awake() { paths.Add(this); }

	void OnDestroy() { paths.Remove(this); }

	public static Vector3[] GetPath(string requestedName)
	{
		paths.RemoveAll(p => p == null);
		iTweenPath path = paths.Find(p => string.Equals(p.pathName, requestedName, StringComparison.OrdinalIgnoreCase));
		if (path == null)
		{
			Debug.LogError("iTweenPath: no path named " + requestedName);
			return null;
		}
		return path.nodes.ToArray();
	}
}
