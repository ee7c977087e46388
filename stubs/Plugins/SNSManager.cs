// Stand-in for the social apps (Twitter, LINE) and the store link to the previous app: logs what would be sent.
using UnityEngine;

public class SNSManager
{
	const string Message = "妖精を育てるクイズゲームで遊んでいます！";
	const string StoreUrl = "https://store.example/app";
	const string PrevAppUrl = "https://store.example/prev-app";

	static SNSManager instance;
	public static SNSManager Instance { get { return instance ?? (instance = new SNSManager()); } }

	public void IntroductTweet() { Send("Twitter: " + Message + " " + StoreUrl); }

	public void SendLINE() { Send("LINE: " + Message + " " + StoreUrl); }

	public void SendPrevApp() { Send("Store: " + PrevAppUrl); }

	static void Send(string what) { Debug.Log("SNS: " + what); }
}
