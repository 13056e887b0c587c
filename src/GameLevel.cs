/*
 * Runs one round of a matching game: five-wide rows of colored cubes are stacked under a player
 * cube inside a parent transform that keeps rising, and the player steers sideways onto the column
 * whose front-row color matches its own. Init builds the player cube, combo widget and sounds.
 * reset then fills ten rows and leaves the round idle until start clears the dead flag. Each
 * OnUpdate moves the stack and reads the pointer; when the match holds long enough it calls
 * DistroyCubeLine and SpawnCubeLine, which feed combo, bonus, color-change and speed state back to
 * later frames. Death comes when the player cube rises above world height 8.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class GameLevel : BaseLevel
{
	public static GameLevel Instance { get; private set; }

	/// <summary>
	/// Rows in front-to-back order; index 0 is the row directly under the player cube, and each row
	/// holds five cubes for columns -2..2.
	/// </summary>
	List<BoxCube[]> mLinesCubeList = new List<BoxCube[]>();

	const int MAX_LINE = 10;
	/// <summary>
	/// Depth of the next row: row k is placed at local y = -k, so after reset rows sit at 0..-9 and
	/// the player starts at y 1, just above row 0.
	/// </summary>
	int mCreateLineIdx;
	public int mClearLineCount;
	bool mIsClearLine;
	bool mCanCheckClearLine;

	Transform mCubeParent;

	int myColor;
	/// <summary>
	/// Player column in -2..2; adding 2 gives the array index into a row.
	/// </summary>
	int myPointLineIdx;
	BoxCube myCube;

	bool mDead;

	bool mCanChangeColor;
	int mChangeColorCount;
	int mChangeColorCountMax = 5;

	/// <summary>
	/// Frames the player has matched the front row; a clear fires when it reaches 5.
	/// </summary>
	int mDistroyCheckDelay;

	const float MOVE_SPEED = 1.2f;
	float mMoveSpeed = MOVE_SPEED;
	float mMoveSpeedAddOffset = 0;

	public bool mChangingColorAnim;

	AudioClip[] auidoClipDoReMi = new AudioClip[10];
	AudioClip auidoClipWow;
	AudioClip auidoClipDie;

	/// <summary>
	/// Combo progress: +0.1 per non-bonus clear, back to 0 when 60 updates pass with no clear.
	/// mComboSliderView is the displayed value, which trails it downward by 0.02 per update.
	/// </summary>
	float mComboSlider;
	int mComboSliderResetTick;
	const int COMBO_SliderResetTickMax = 60;

	float mComboSliderView;

	bool mComboShow;
	bool mComboThisSliderShow;

	bool mFingerMove;

	UnitComboBox unitComboBox;

	/// <summary>
	/// Remaining rows that clear regardless of color; set to 3 when the combo bar fills.
	/// </summary>
	int mBonusClearCount;

	public bool mHadContinue;

	public int mTotalPlayCount;

	public override void OnLoadingFinished()
	{
		Window<InGameMainWnd>.Open ();
		Init ();
		base.OnLoadingFinished ();
	}

	public override void OnAwake()
	{
		Instance = this;
		Camera.main.aspect = 0.5622189f;
		base.OnAwake ();
	}

	/// <summary>
	/// Must run before reset, which uses the player cube and combo widget created here. The ten
	/// sound clips are loaded by the resource names 1 to 10.
	/// </summary>
	public void Init()
	{
		mCubeParent = GameObject.Find ("CubeParent").transform;
		// 方块
		{
			var asset = Resources.Load<GameObject> ("BoxCubeMine");
			var obj = GameObject.Instantiate (asset, Vector3.zero, Quaternion.identity)as GameObject;

			obj.transform.parent = mCubeParent;
			obj.transform.localPosition = new Vector3 (0, 1, 0);

			myCube = obj.GetComponent <BoxCube> ();
			myCube.setColor (myColor);
		}
		// 连击按钮
		{
			var asset = Resources.Load<GameObject> ("UnitComboBox");
			var obj = GameObject.Instantiate (asset, Vector3.zero, Quaternion.identity)as GameObject;
			obj.GetComponent <UIFollowTarget>().target = myCube.transform.Find("uitarget");
			unitComboBox = obj.GetComponent <UnitComboBox> ();
		}
		// 声音

		for (int i = 0; i < auidoClipDoReMi.Length; i++) 
		{
			auidoClipDoReMi [i] = Resources.Load<AudioClip> (i+1+"");
		}

		auidoClipWow = Resources.Load<AudioClip> ("wow");
		auidoClipDie = Resources.Load<AudioClip> ("die");


		reset ();

		mHadContinue = false;

		//解决手机端bug
		Input.simulateMouseWithTouches = true;
	}

	/// <summary>
	/// Returns all row cubes to the pool and rebuilds ten rows from depth 0 with a random player
	/// color. mDead is left true, so OnUpdate does nothing until start or reStart runs.
	/// </summary>
	public void reset()
	{
		for (int i = 0; i < mLinesCubeList.Count; i++) 
		{
			BoxCube[] cubes = mLinesCubeList [i];
			for (int j = 0; j < cubes.Length; j++) 
			{
				PoolPrefabHelper.DespawnPrefab (cubes [j].transform);
			}
		}
		mLinesCubeList.Clear ();

		mCreateLineIdx = 0;
		mClearLineCount = 0;
		mIsClearLine = false;

		mCanCheckClearLine = true;

		// my cube

		myColor = Random.Range (0, 5);
		myPointLineIdx = 0;

		mDead = true;

		mCanChangeColor = false;
		mChangeColorCount = 0;

		mDistroyCheckDelay = 0;

		mMoveSpeed = MOVE_SPEED;
		mMoveSpeedAddOffset = 0;

		mChangingColorAnim = false;

		mComboSlider = 0;
		mComboSliderResetTick = 0;

		mComboSliderView = 0;

		mComboShow = false;
		mComboThisSliderShow = false;

		mBonusClearCount = 0;

		mFingerMove = false;

		myCube.setColor (myColor);
		myCube.transform.localPosition = new Vector3(0, 1, 0);

		mCubeParent.position = new Vector3 (0, 0, 0);

		for (int i = 0; i < MAX_LINE; i++) 
		{ 
			SpawnCubeLine ();
		}

		unitComboBox.gameObject.SetActive(false);
		unitComboBox.setNum (mClearLineCount);
		unitComboBox.setSlider (mComboSliderView);
	}

	public void start()
	{
		unitComboBox.gameObject.SetActive(true);
		mDead = false;
		
		BaiduGameSDK.getADBannerDown ();
	}

	/// <summary>
	/// Resumes after death without rebuilding rows; lowering the stack by 7 units moves the player
	/// cube back below the death height of 8.
	/// </summary>
	public void Continue()
	{
		mCubeParent.position -= new Vector3 (0, 7, 0);

		mHadContinue = true;

		start ();

		mTotalPlayCount++;
	}

	public void reStart()
	{
		Debug.Log ("PlayCountRestart 0:" + mTotalPlayCount);

		reset();

		mHadContinue = false;
		 
		Debug.Log ("PlayCountRestart 1:" + mTotalPlayCount);

		start(); 

		Debug.Log ("PlayCountRestart 2:" + mTotalPlayCount);

		mTotalPlayCount++;
	}

	public void Dead()
	{
		mDead = true;

		NGUITools.PlaySound (auidoClipDie);

		Window<FightFinishWnd>.Open ();
	}

	public override void OnUpdate ()
	{
		if (mDead)
			return;
		// The whole stack rises by speed times frame time. While the player cube is below world y
		// 1, an extra 3 units per second brings it up into view.
		mCubeParent.position += new Vector3(0, (mMoveSpeed + mMoveSpeedAddOffset) * Time.deltaTime, 0);
		if( mCubeParent.position.y + myCube.transform.localPosition.y > 8.0f)
		{
			Dead();
			return;
		}

		// 移动方块阵列后
		if (mCubeParent.position.y + myCube.transform.localPosition.y < 1.0f) 
		{
			mMoveSpeedAddOffset = 3;
		} 
		else 
		{
			mMoveSpeedAddOffset = 0;
		}

		// 检测触摸屏幕在左右方块的移动
		if (Input.anyKey && mCanCheckClearLine) 
		{
			// Only the pointer's x is used. Rounding maps it to the nearest column, e.g. world x
			// 1.4 gives column 1, then it is clamped to -2..2. Input is read only while no clear
			// is animating.
			Vector3 p = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Camera.main.pixelHeight - Input.mousePosition.y, 7.73f));
			int curLineIdx = myPointLineIdx;
			myPointLineIdx = (int)Mathf.Round (p.x);

			if(myPointLineIdx < -2)
			{
				myPointLineIdx = -2;
			}
			if(myPointLineIdx > 2)
			{
				myPointLineIdx = 2;
			}

			// A column change restarts the match count, so a newly entered column must match for 5
			// frames before it clears.
			if(curLineIdx != myPointLineIdx)
			{
				mFingerMove = true;
				mDistroyCheckDelay = 0;
			}

		}

		// Set by DistroyCubeLine. On the next frame the player cube drops one row to 1 -
		// mClearLineCount over 0.13 s, and a pooled white box follows after 0.1 s and despawns on
		// arrival.
		if (mIsClearLine) 
		{
			mIsClearLine = false;

			Transform boxW = PoolPrefabHelper.SpawnPrefab("Box_White", Vector3.zero);
			boxW.parent = mCubeParent;
			boxW.localPosition = myCube.transform.localPosition;

			DOVirtual.DelayedCall (0.1f, delegate() 
				{
					boxW.DOLocalMove(new Vector3 (myPointLineIdx, 1 - mClearLineCount, 0), 0.03f).SetEase(Ease.Linear).OnComplete(delegate(){
						PoolPrefabHelper.DespawnPrefab(boxW);
					});
				}, true );

			myCube.transform.DOLocalMove (new Vector3 (myPointLineIdx, 1 - mClearLineCount, 0), 0.13f).SetEase(Ease.Linear).OnComplete (delegate () 
				{
					// Checks resume only after the drop. The +3 head start means a chained match
					// clears after 2 more frames instead of 5.
					mCanCheckClearLine = true;
					mDistroyCheckDelay += 3;
				});
		}

		if (mCanCheckClearLine) 
		{
			if (mFingerMove) 
			{
				mFingerMove = false;
				// Completing any running sideways tween before starting the next keeps two moves
				// from fighting over the position.
				DOTween.Kill("move",true);
				myCube.transform.DOLocalMove(new Vector3 (myPointLineIdx, 1 - mClearLineCount, 0), 0.05f).SetEase(Ease.Linear).SetId("move").OnComplete (delegate () 
				{
					
				});
			}
			// 合并方块
			if(!mChangingColorAnim || mBonusClearCount > 0)
			{
				// Matching is tested against the front row only; during a color-change animation,
				// only bonus clears proceed.
				BoxCube[] cubes = mLinesCubeList [0];
				if (myColor == cubes [myPointLineIdx + 2].getColor () || mBonusClearCount > 0) 
				{
					mDistroyCheckDelay++;
					if (mDistroyCheckDelay >= 5) 
					{
						mDistroyCheckDelay = 0;
						// Only a bonus clear uses one up, so the clear that fills the bar leaves all three.
						bool bonusClear = mBonusClearCount > 0;
						DistroyCubeLine ();
						SpawnCubeLine ();
						
						if (bonusClear) 
						{
							mBonusClearCount--;
						}
					}
				} 
			}
		}

		// 高级方块变色
		if (mCanChangeColor) 
		{
			// Picks a new color that always differs from the current one. At 0 it draws 1..4 and
			// at 4 it draws 0..3; otherwise it first picks the lower or higher side, e.g. color 2
			// yields 0..1 or 3..4.
			mCanChangeColor = false;
			int color = Random.Range (0, 5);

			if (myColor == 0) 
			{
				color = Random.Range (1, 5);
			}
			else if (myColor == 4) 
			{
				color = Random.Range (0, 4);
			}
			else 
			{
				int pos = Random.Range (0, 2);
				if (pos == 0) 
				{
					color = Random.Range (0, myColor);
				} 
				else 
				{
					color = Random.Range (myColor+1, 5);
				}
			}
			myColor = color;
			myCube.SplashToColor (myColor);
		}

		// The countdown zeroes the combo bar once 60 updates pass with no clear.
		if (mComboSliderResetTick > 0) 
		{
			mComboSliderResetTick--;
			if(mComboSliderResetTick == 0)
			{
				mComboSlider = 0;
			}
		}

		if (mComboSliderView < mComboSlider) 
		{
			mComboSliderView = mComboSlider;
		} 
		else 
		{
			mComboSliderView -= 0.02f;
			if(mComboSliderView < mComboSlider)
			{
				mComboSliderView = mComboSlider;
			}
		}
		unitComboBox.setSlider(mComboSliderView);
	}

	/// <summary>
	/// Appends one row of a color permutation below the deepest row. With a 10% chance (draws
	/// 90..99 out of 0..99), one column is forced to repeat the previous row's color by swapping it
	/// into place. Any column whose color equals the row above marks that upper cube as linked.
	/// </summary>
	public void SpawnCubeLine()
	{
		int[] colors = getRandomCubeLineColor ();

		// 容错机制，防止不能消除
		BoxCube[] preLine = null;
		if (mLinesCubeList.Count > 0) 
		{
			preLine = mLinesCubeList [mLinesCubeList.Count - 1];
			if (Random.Range (0, 100) >= 90) 
			{
				int position = Random.Range (0, 5);
				int color = preLine [position].getColor ();

				int index = 0;
				for (int i = 0; i < colors.Length; i++) 
				{
					if (colors [i] == color) 
					{
						index = i;
						break;
					}
				}

				if (index != position) 
				{
					int t = colors [index];
					colors [index] = colors [position];
					colors [position] = t;
				}

			}
		}

		BoxCube[] cubes = new BoxCube[colors.Length];



		for (int i = 0; i < colors.Length; i++) {
			Transform trans = PoolPrefabHelper.SpawnPrefab("BoxCube", Vector3.zero);
			trans.parent = mCubeParent;
			trans.localPosition = new Vector3 (-2 + i, -mCreateLineIdx, 0);

			BoxCube cube = trans.GetComponent <BoxCube> ();

			int color = colors [i];
			cube.setColor (color);

			// 连击显示
			if (preLine != null) 
			{
				if (preLine [i].getColor () == color) 
				{
					preLine [i].setLink (true);
				} 
			}

			cubes[i] = cube;
		}

		mLinesCubeList.Add (cubes);

		mCreateLineIdx++;
	}

	/// <summary>
	/// Removes the front row, records the clear and blocks matching until the drop tween in
	/// OnUpdate ends.
	/// </summary>
	public void DistroyCubeLine()
	{
		BoxCube[] cubes = mLinesCubeList [0];
		for (int i = 0; i < cubes.Length; i++) 
		{
			cubes [i].Disapear ();
		}

		mLinesCubeList.RemoveAt (0);

		mClearLineCount++;

		mIsClearLine = true;
		mCanCheckClearLine = false;

		// Bonus clears leave the combo bar and its timer untouched.
		if (mBonusClearCount == 0) 
		{
			mComboSlider += 0.1f;
			mComboSliderResetTick = COMBO_SliderResetTickMax;
		}

		// Ten chained clears fill the bar: it empties, particles and a sound play, and three bonus
		// clears are granted. Crossing 0.6 flags the combo animation once per fill; the flag
		// re-arms after the bar falls to 0.2 or below.
		if (mComboSlider >= 1) 
		{
			mComboSlider = 0;
			mComboSliderView = 0;
			mComboSliderResetTick = 0;
			mComboShow = true;
			mComboThisSliderShow = false;
			unitComboBox.setSlider(mComboSliderView);

			PoolPrefabHelper.DespawnPrefab(PoolPrefabHelper.SpawnPrefab("Box_Particles_NL", cubes[2].transform.position + new Vector3(0, 1.5f, 0)), 4f);

			NGUITools.PlaySound (auidoClipWow);

			mBonusClearCount = 3;
		}
		else if(mComboSlider >= 0.6f)
		{
			if(mComboThisSliderShow == false)
			{
				mComboThisSliderShow = true;
				mComboShow = true;
			}
		}
		else if(mComboSlider <= 0.2f)
		{
			mComboThisSliderShow = false;
		}

		if (mBonusClearCount == 0) 
		{
			// The note rises with the bar, e.g. bar 0.3 gives index 3, the fourth clip; the index
			// is capped at the last clip.
			int index = (int)(mComboSlider * 10);
			if (index < 0) 
			{
				index =  0;
			} 
			else if(index >= auidoClipDoReMi.Length - 1)
			{
				index = auidoClipDoReMi.Length - 1;
			}
			NGUITools.PlaySound (auidoClipDoReMi [index]);
		}

		unitComboBox.setNum (mClearLineCount);
		if (mComboShow) 
		{
			mComboShow = false;
			Window<FightMainWnd>.Instance.PlayAnim();
		}

		mChangeColorCount++;
		// When enough clears have passed and the new front row doesn't match under the player, a
		// color change is queued for the next OnUpdate. The next interval is 7 minus clears/50, at
		// least 3, plus 0 or 1; e.g. 120 clears gives 5 or 6. If the cube matches, the count keeps
		// growing and is checked again on each later clear.
		if (mChangeColorCount >= mChangeColorCountMax) 
		{
			cubes = mLinesCubeList [0];
			if (cubes [myPointLineIdx + 2].getColor () != myColor) 
			{
				mChangeColorCountMax = 7 - mClearLineCount / 50;
				if (mChangeColorCountMax < 3) 
				{
					mChangeColorCountMax = 3;
				}
				mChangeColorCountMax += Random.Range (0, 2);
				
				mChangeColorCount = 0;
				mCanChangeColor = true;
			}
		}

		// 移动速度
		mMoveSpeed += 0.005f;
	}

	/// <summary>
	/// Shuffles 0..4 by drawing from a shrinking pool and moving the last remaining value into the
	/// drawn slot, so each color appears exactly once. E.g. drawing index 1 first yields 1 and
	/// leaves 0, 4, 2, 3.
	/// </summary>
	public int[] getRandomCubeLineColor()
	{
		int TMP_RANDOM_HOLDER_MAX = 5;
		int[] tmp = { 0, 1, 2, 3, 4};
		int[] colorHolder = new int[TMP_RANDOM_HOLDER_MAX];
		for (int j = 0, n = TMP_RANDOM_HOLDER_MAX; j < TMP_RANDOM_HOLDER_MAX; j++)
		{
			int tmpIndex = Random.Range(0, n);
			colorHolder[j] = tmp[tmpIndex];
			tmp[tmpIndex] = tmp[n - 1];
			n--;
		}
		return colorHolder;
	}

}
