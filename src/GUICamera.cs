/*
 * Declares GUICamera as a GameCamera parameterised on itself, adding no members of its own.
 */
using UnityEngine;

public class GUICamera : GameCamera<GUICamera>
{
}
