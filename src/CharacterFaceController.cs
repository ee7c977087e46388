/*
 * Keeps one of several face child objects visible and crossfades between them. Awake takes the
 * count from GetChildCount, collects that many children by name, hides them all at alpha 0 and
 * shows face 0 at full alpha. ChangeFace activates the new face, starts both fades and records it
 * in crtFaceId at once; FaceChangeEnd, fired when the old face's fade-out completes, deactivates
 * all the others.
 */
using UnityEngine;

/// <summary>
/// キャラクターの表情を制御するコンポーネント
/// </summary>
public class CharacterFaceController : ExtentionMonoBehaviour
{
	public int CurrentFaceId { get{return crtFaceId; } }
    int MaxFaceCount;
    int crtFaceId;
    GameObject[] Faces;

    public void Awake()
    {
		crtFaceId = 0;

        MaxFaceCount = GetChildCount();

        GetFaceObjects(MaxFaceCount);
    }

    //子オブジェクトの取得
    public void GetFaceObjects(int faceCount)
    {
        Faces = new GameObject[faceCount];


        for (int i = 0; i < faceCount; i++)
        {
            // Children must be named bu_00, bu_01 and so on in order, e.g. index 3 looks up
            // "bu_03"; each starts transparent and inactive.
            Faces[i] = transform.FindChild("bu_0" + i).gameObject;

            Common.SetMaterialAlpha(Faces[i], 0);

            Faces[i].SetActive(false);


        }

        //押されていないため、最初は雪村の通常時を表示
        Faces[0].SetActive(true);
        Common.SetMaterialAlpha(Faces[0], 1);
    }

    public void Update()
    {
    }

	/// <summary>
	/// InGame :　FaceController専用
	/// </summary>
	public void ChangeFace( bool is_none, int id)
	{
        //前回の表情を削除
        if (is_none)
        {
            //このタイミングで透明にしたResourceFaces00を表示
            Faces[0].SetActive(true);

            // The current face fades out over 0.4 s while the new one fades in over 0.1 s, and
            // FaceChangeEnd runs when the fade-out finishes; in this branch the id argument is
            // ignored and face 0 is used.
            iTween.FadeTo(Faces[crtFaceId],
                iTween.Hash("alpha", 0f,
                "time", 0.4f,
                "easetype", iTween.EaseType.linear,
                "oncomplete", "FaceChangeEnd",
                "oncompletetarget", this.gameObject
                ));
            iTween.FadeTo(Faces[0],
                iTween.Hash("alpha", 1f,
                "time", 0.1f,
                "easetype", iTween.EaseType.linear
                ));
            crtFaceId = 0;
        }
        else
        {
            Faces[id].SetActive(true);

            iTween.FadeTo(Faces[crtFaceId],
                iTween.Hash("alpha", 0f,
                "time", 0.4f,
                "easetype", iTween.EaseType.linear,
                "oncomplete", "FaceChangeEnd",
                "oncompletetarget", this.gameObject
                ));
            iTween.FadeTo(Faces[id],
                iTween.Hash("alpha", 1f,
                "time", 0.1f,
                "easetype", iTween.EaseType.linear
                ));
            crtFaceId = id;
        }

	}


    //パーツ入替え通知
    public void FaceChangeEnd()
    {


        //前回の表情を削除
        for (int i = 0; i < Faces.Length; i++)
        {
            if (i != crtFaceId)
            {
                Faces[i].SetActive(false);
            }

        }
    }

	/// <summary>
	/// 指定したFaceIDのオブジェクトを返します。
	/// </summary>
	/// <returns>FaceObject</returns>
	/// <param name="faceId">Face identifier.</param>
	public GameObject GetFaceObjectByFaceId (int faceId = 0){
        // Only the upper bound is checked; an id at or above the count logs a warning and returns
        // null.
        if (faceId >= MaxFaceCount)
        {
            Debug.LogWarning("FaceID is out of max!");
            return null;
        }
		return Faces[faceId];
    }
    public Transform GetFaceObjectTransform(int faceId = 0)
    {
        if (faceId >= MaxFaceCount)
        {
            Debug.LogWarning("FaceID is out of max!");
            return null;
        }
        return Faces[faceId].transform;
    }

}
