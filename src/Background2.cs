/*
 * Extends Background so a track change also sets every renderer in bgUpSprits to scBgUpSprite at
 * the same index.
 */
using UnityEngine;

public class Background2 : Background {

	public SpriteRenderer[] bgUpSprits;
	public Sprite[] scBgUpSprite;

	void Start () {
	}

    public override void ChangeMusic(int musicIndex, int bpm) {
		base.ChangeMusic (musicIndex, bpm);
		for (int i = 0; i < bgUpSprits.Length; i++) {
			bgUpSprits [i].sprite = scBgUpSprite [musicIndex];
		}
	}
}
