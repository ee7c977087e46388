/*
 * Declares MainCamera as a GameCamera parameterised on itself, adding no members of its own.
 */
using UnityEngine;

public class MainCamera : GameCamera<MainCamera>
{
}
