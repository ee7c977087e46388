using UnityEngine;

public class NameInput : MonoBehaviour {


	public GameObject target = null;

	public	Rect			spriteRect;
	public 	Vector2			spritePivot;

	AesCryptography aesCryptography;
	
	Texture2D tex = null;
	Sprite sprite = null;
	
	byte[] encryptData = null;
	
 
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake(){
		
			/*AES初期化*/
			aesCryptography = new AesCryptography();	
		
		
			
		/*暗号化ファイルの読み込み*/		
		TextAsset textAsset = Resources.Load("test") as TextAsset;
		encryptData = textAsset.bytes;

		/*暗号化画像をテクスチャに保存*/		
		tex = new Texture2D(1,1);
		// The raw asset bytes go straight to LoadImage. Whether the texture holds a readable image
		// depends on whether the asset is stored encrypted.
		tex.LoadImage(encryptData);

		/*スプライト用の変数初期化*/		
		spriteRect = new Rect(0,0,85,77);
		spritePivot = new Vector2(0.5f,0.5f);
	
	}
	// Use this for initialization
	void Start () {

		
		/*ターゲットオブジェクトにスプライトを適応*/
		sprite = Sprite.Create(tex,spriteRect,spritePivot,100);
		target.GetComponent<SpriteRenderer>().sprite = sprite;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Raises the GUI event.
	/// </summary>
	private void OnGUI(){
			if(GUI.Button(new Rect(0,0,150,50),"Decrypt")){
				
				   // Both buttons always work on the original asset bytes, so repeated presses
				   // never chain encryption or decryption.
				   TextureDecrypt((byte[])encryptData.Clone());
				
			}
			
			if(GUI.Button(new Rect(0,50,150,50),"Encrypt")){
				
					TextureEncrypt(encryptData);	
			}
			
			
			
	}

		void TextureDecrypt(byte[] encryptData){
			
			byte[]decryptData = aesCryptography.Decrypt(encryptData);              /*暗号データを復号化*/
			// LoadImage resizes tex to whatever image the bytes hold. Each press creates a new
			// sprite in place of the old one, which is destroyed.
			tex.LoadImage(decryptData);														/*復号化したデータを再度テクスチャに適応*/
			
			Sprite sp = Sprite.Create(tex,spriteRect,spritePivot,100);				/*ターゲットオブジェクトにスプライトを適応*/
			Destroy(target.GetComponent<SpriteRenderer>().sprite);
			target.GetComponent<SpriteRenderer>().sprite = sp;
			
		}
		
		
		/// <summary>
		/// テクスチャの暗号化
		/// </summary>
		/// <param name="decryptData">Decrypt data.</param>
		void TextureEncrypt(byte[] decryptData){
			
			byte[]encryptData = aesCryptography.Encrypt(decryptData);               /*データを暗号化*/
			tex.LoadImage(encryptData);														/*暗号化したデータを再度テクスチャに適応*/
			
			Sprite sp = Sprite.Create(tex,spriteRect,spritePivot,100);				/*ターゲットオブジェクトにスプライトを適応*/
			Destroy(target.GetComponent<SpriteRenderer>().sprite);
			target.GetComponent<SpriteRenderer>().sprite = sp;
			
		}
		
		 
		 
	
}
