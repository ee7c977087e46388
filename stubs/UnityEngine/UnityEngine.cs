// Stands in for the Unity engine (UnityEngine.dll): see the header of each file in this folder.
