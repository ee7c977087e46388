/*
 * Adds no members; every helper it offers comes from ControllerBase.
 */
using UnityEngine;

public class HomeController : ControllerBase {
	public HomeController() {
	}
}
