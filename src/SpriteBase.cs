/*
 * Eases a sprite's local position and its x and y scale toward targets over several frames. Start
 * takes the transform as both current and target values, and Update advances position or scale
 * only while their counters are nonzero. A counter at or below -1 moves a fixed step per frame. A
 * counter above 1 moves that fraction of the remaining gap and counts down at 60 per second. Any
 * other value snaps to the target.
 */
using UnityEngine;

public class SpriteBase : MonoBehaviour {
//スプライトの位置とスケールをゆっくり変更するやつ
//変更タイプいろいろ作ホーチュー

	//位置
	Vector2	m_pos;
	
	float m_cntPos;
	Vector2	m_tgtPos;
	
	//スケール
	float[] m_scale = new float[2];
	float[] m_tgtScale = new float[2];
	float[] m_cntScale = new float[2];

	void Start() {
		m_pos = transform.localPosition;
		m_tgtPos = m_pos;
		m_cntPos = 0;

		m_scale[0] = transform.localScale.x;
		m_scale[1] = transform.localScale.y;
		
		for (int i = 0; i < 2; i++) {
			m_tgtScale[i] = m_scale[i];
			m_cntScale[i] = 0;
		}
	}
	
	void Update() {
		if (m_cntPos != 0) {
			UpdatePos();
		}
		if (m_cntScale[0] != 0 || m_cntScale[1] != 0) {
			UpdateScale();
		}
	}
	
    void UpdatePos() {
		Vector2 vec = m_tgtPos - m_pos;
		float res = vec.magnitude;
		// For example, a counter of -3 moves 3 units per frame, then snaps once within 3 units.
		if (m_cntPos <= -1) {
			float tmp = 1.0f * Mathf.Abs(m_cntPos);
			if (res > tmp) {
				vec.Normalize();
				vec *= tmp;
				m_pos += vec;
				res -= tmp;
			} else {
				m_pos = m_tgtPos;
				res = 0;
			}
		} else if (m_cntPos > 1) {
			vec = m_tgtPos - m_pos;
			vec *= (1 / m_cntPos);
			m_pos += vec;
			res -= (res * (1 / m_cntPos));
		} else {
			m_pos = m_tgtPos;
			res = 0;
		}
		
		// Negative counters are not decremented, so fixed-step motion lasts until res reaches 0.
		if (m_cntPos > -1) {
			m_cntPos -= Time.deltaTime * 60.0f;
		}
		
		if (res == 0) {
			m_cntPos = 0;
		}
		SetPos(m_pos);
    }
	
	public void SetPos(Vector2 pos) {
		m_pos = pos;
		transform.localPosition = pos;
	}
	
	
	void UpdateScale() {
		float res;
		for (int i = 0; i < 2; i++) {
			// An axis whose scale is 0 is never eased.
			if (m_scale[i] != 0) {
				res = m_tgtScale[i] - m_scale[i];
				if (m_cntScale[i] <= -1) {
					// The step is 0.025*|count| per frame, toward the target from either side.
					float tmp = 0.025f * Mathf.Abs(m_cntScale[i]);
					if (Mathf.Abs(res) > tmp) {
						m_scale[i] += Mathf.Sign(res) * tmp;
						res -= tmp;
					} else {
						m_scale[i] = m_tgtScale[i];
						res = 0;
					}
				} else if (m_cntScale[i] > 1) {
					// This branch never sets res to 0, so it ends by counting down into the snap
					// branch.
					res *= (1 / m_cntScale[i]);
					m_scale[i] += res;
				} else {
					m_scale[i] = m_tgtScale[i];
					res = 0;
				}
	
				if (m_cntScale[i] > -1) {
					m_cntScale[i] -= Time.deltaTime * 60.0f;
				}
	
				if (res == 0) {
					m_cntScale[i] = 0;
				}
			}
			// Called inside the loop, so the transform is written once per axis.
			SetScale(m_scale[0], m_scale[1]);
		}
	}
	
	public void SetScale(float w, float h) {
		m_scale[0] = w;
		m_scale[1] = h;
		transform.localScale = new Vector2(w, h);
	}
}
