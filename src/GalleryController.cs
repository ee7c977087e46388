/*
 * Lists the character ids the player has obtained, read from config data; ids are 1-based, so
 * array slot i is checked as id i + 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class GalleryController : ControllerBase {
	public GalleryController() {
	}

	public List<uint> GetCharacterGetInfoList(){
		List<uint> list = new List<uint>();

		//ユーザーの取得キャラクター情報をゲットしてくる
		ConfigData config_data = GetConfigData();

		//取得キャラクター情報を回して取得してたらTRUEを返してくる
		for (uint i = 0; i < (uint)config_data.GetCharacterGetInfo().Length; i = i + 1) {
			//取得してたらtrueを返す
			if (config_data.GetCharacterGetInfoById(i + 1)) {
				list.Add (i + 1);
			}
		}
		return list;
	}
}
