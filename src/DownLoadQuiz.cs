/*
 * Downloads batches of quizzes as JSON and appends each quiz as one comma-separated line to
 * quiz_master.txt under Application.dataPath. Awake opens an appending writer. Start runs
 * QuizMasterSave, which awaits DownloadQuiz download_num times in a row. OnGUI shows the target
 * against the finished count, and OnDestroy flushes and closes the writer.
 */
using UnityEngine;
using System.Collections;
using MiniJSON;
using System.IO;
using System.Collections.Generic;

public class DownLoadQuiz : MonoBehaviour
{
	public StreamWriter sw;
	public FileInfo fi;

	public int download_num;

	private int complete_num;
	
	void Awake()
	{
		fi = new FileInfo(Application.dataPath + "/quiz_master.txt");
		
		sw = fi.AppendText();

		complete_num = 0;
	}
	
	private IEnumerator DownloadQuiz()
	{
		// Quizken APIでサンプルクイズを10個をJSONで取得
		WWW www = new WWW("http://api.quizken.jp/api/get-quiz-type-only/api_key/YOUR_API_KEY/type/yn/verified_only/1/count/10");
		
		yield return www;
		
		// 通信エラー
		if (www.error != null)
		{
			Debug.Log("Error!");
		}
		// 通信完了
		else {
			// complete_num only advances on this branch, so a failed request leaves the counter
			// short of download_num.
			string json = www.text;
			// クイズの配列として取得したデータをListにシリアライズ
			IList quizList = (IList)Json.Deserialize(json);
			
			/// クイズ情報の表示開始
			// サンプルクイズのループ処理
			foreach(IDictionary quiz in quizList) {
				// クイズの表示
				string question = (string)quiz["question"];
				sw.Write(question + ",");

				// クイズのジャンルを表示
				string genre_name = (string)quiz["genre_name"];
				sw.Write(genre_name + ",");

				// クイズの選択肢を表示
				int i = 0;
				// The line is question, genre, then the answers; a comma follows only the first
				// answer, so answers "A" and "B" end the line as "A,B".
				List<object> answers = (List<object>)quiz["answers"];
				foreach (object answer in answers) {
					sw.Write(answer);
					if(i < 1){
						sw.Write(",");
					}
					i++;
				}
				sw.Write("\n");
			}
			// クイズ情報の表示終了

			complete_num++;
		}
	}

	private IEnumerator QuizMasterSave()
	{
		for(int i = 0; i < download_num; i++){
			yield return StartCoroutine("DownloadQuiz");
		}
		
		Debug.Log("DownloadComplete!!");
	}
	
	void Start()
	{
		// Quizken APIでサンプルクイズの取得処理周り開始
		StartCoroutine("QuizMasterSave");
	}
	
	void Update()
	{
	}

	void OnGUI()
	{
		GUI.Label(new Rect(Screen.width / 4, 0, Screen.width / 3, 100), download_num.ToString() + " / " + complete_num.ToString());
	}

	void OnDestroy()
	{
		sw.Flush();
		sw.Close();
	}
}
