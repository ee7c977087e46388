/*
 * Holds the data for one tutorial step: the object to touch, a face id, message text, scene name,
 * window position and an optional arrow with its position and direction. Values come from the full
 * constructor or the properties. The empty constructor leaves all fields at their defaults, with
 * null strings and an arrow_dir of 0, not 210.
 */
using UnityEngine;

public class TutorialElement {
    public TutorialElement()
    {
    }

    /// <summary>
    /// arrow_dir is 210 only when the argument is omitted here.
    /// </summary>
    public TutorialElement(string touch_obj_name, byte face_id, string word, string scene_name, Vector2 window_pos, bool is_disp_arrow, Vector2 arrow_pos,short arrow_dir= 210)
    {
        this.touch_obj_name = touch_obj_name;
        this.face_id = face_id;
        this.word = word;
        this.scene_name = scene_name;
        this.window_pos = window_pos;
        this.is_disp_arrow = is_disp_arrow;
        this.arrow_pos = arrow_pos;
        this.arrow_dir = arrow_dir;
    }

    public Vector2 WindowPos
    {
        get { return window_pos; }
        set { window_pos = value; }
    }

    public Vector2 ArrowPos
    {
        get { return arrow_pos; }
        set { arrow_pos = value; }
    }

    public byte FaceId
    {
        get { return face_id; }
        set { face_id = value; }
    }

    public short ArrowDir
    {
        get { return arrow_dir; }
        set { arrow_dir = value; }
    }

    public bool IsDispArrow
    {
        get { return is_disp_arrow; }
        set { is_disp_arrow = value; }
    }

    public string SceneName
    {
        get { return scene_name; }
        set { scene_name = value; }
    }
    
    public string Word
    {
        get { return word; }
        set { word = value; }
    }

    public string TouchObjectName
    {
        get { return touch_obj_name; }
        set { touch_obj_name = value; }
    }

    /// <summary>
    /// Each backing field is reached through a plain get/set property with no validation, so any
    /// value, including null strings, is stored.
    /// </summary>
    Vector2 window_pos;

    Vector2 arrow_pos;

    byte face_id;

    short arrow_dir;

    bool is_disp_arrow;

    string scene_name;

    string word;
    string touch_obj_name;

}
