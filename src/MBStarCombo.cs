/*
 * Draws the combo counter and its score multiplier with sprite digits. UpdateComboNum clamps the
 * count and picks a colour tier from the last two entries of the combo rate table. It picks a
 * three-slot or four-slot digit row by whether the digit count is odd or even, and writes each
 * digit through PlayAni, which replays that digit's animation only when its sprite changes. The
 * multiplier is shown as a whole part and one tenths digit, and its panel animates when the value
 * differs from the last one seen. A static Instance is set in Awake and cleared in OnDestroy, and
 * bubble mode turns the whole display off.
 */
using UnityEngine;
using Metadata;
using System;
using ActivityControllers;
using DanceGame;

class MBStarCombo : MonoBehaviour
{
    UISprite _combo;
    /// <summary>
    /// Three slots, used for odd digit counts (1 or 3) so a single digit can sit in the centre
    /// slot.
    /// </summary>
    UISprite[] _nums13;
    /// <summary>
    /// Four slots, used for even digit counts (2 or 4) so two digits can sit in the centre pair.
    /// </summary>
    UISprite[] _nums24;
    UISprite _spriteMultipleNum1;
    UISprite _spriteMultipleNum2;
    GameObject _panelMultiple;
	bool _isBubbleMode;

    public static MBStarCombo Instance { get; set; }

    string _spriteNumBPrefix = "playRoom_sprite_numB";
    string _spriteNumGPrefix = "playRoom_sprite_numC";
    string _spriteNumRPrefix = "playRoom_sprite_numD";
    string _spriteComboB = "playRoom_sprite_b05";
    string _spriteComboG = "playRoom_sprite_b06";
    string _spriteComboR = "playRoom_sprite_b07";
    string _spriteMultipleNumPrefix = "common_sprite_numB";

    StarNumericalValueConfig _starNumbericalValueConfig;

	void Awake()
	{
        _combo = transform.Find("subdialog_combo/sprite_combo").gameObject.GetComponent<UISprite>();
        _nums13 = new UISprite[] { transform.Find("subdialog_combo/13/sprite_combonum0").gameObject.GetComponent<UISprite>() ,
                                   transform.Find("subdialog_combo/13/sprite_combonum1").gameObject.GetComponent<UISprite>(),
                                   transform.Find("subdialog_combo/13/sprite_combonum2").gameObject.GetComponent<UISprite>()};
        _nums24 = new UISprite[] { transform.Find("subdialog_combo/24/sprite_combonum0").gameObject.GetComponent<UISprite>(),
                                   transform.Find("subdialog_combo/24/sprite_combonum1").gameObject.GetComponent<UISprite>(),
                                   transform.Find("subdialog_combo/24/sprite_combonum2").gameObject.GetComponent<UISprite>(),
                                   transform.Find("subdialog_combo/24/sprite_combonum3").gameObject.GetComponent<UISprite>()};
        _panelMultiple = transform.Find("subdialog_combo/panel_multiple").gameObject;
        _spriteMultipleNum1 = transform.Find("subdialog_combo/panel_multiple/sprite_multipleNumE0").gameObject.GetComponent<UISprite>();
        _spriteMultipleNum2 = transform.Find("subdialog_combo/panel_multiple/sprite_multipleNumE2").gameObject.GetComponent<UISprite>();
        _starNumbericalValueConfig = Metadata.Config.Item<Metadata.StarNumericalValueConfig>();
		Instance = this;

		// Read once here, so a mode change after Awake is not picked up.
		_isBubbleMode = GameModeRules.GetInstance().IsBubble();
	}

    UISprite _GetSprite(string name)
    {
        return transform.Find(name).gameObject.GetComponent<UISprite>();
    }

   public void UpdateComboNum(int curCombo)
    {
		if (_isBubbleMode)
		{
			return;
		}

       // Four slots are the most digits either row can show.
       if (curCombo > 9999)
       {
           curCombo = 9999;
       }

       bool isShow = curCombo > 0;
       NGUITools.SetActive(_combo.gameObject, isShow);
       string spriteNumPrefix = _spriteNumBPrefix;
       string spriteComboName = _spriteComboB;
       // Only the last two table entries matter. For example, if their starts are 30 and 50, a
       // combo of 60 is red, 40 is green and 20 keeps blue. A table with fewer than two entries
       // always stays blue.
       int i = _starNumbericalValueConfig.comboRateTable.Length;
       if (i >= 2)
       {
           if (curCombo >= _starNumbericalValueConfig.comboRateTable[i - 1].start)
           {
               spriteNumPrefix = _spriteNumRPrefix;
               spriteComboName = _spriteComboR;
           }
           else if (curCombo >= _starNumbericalValueConfig.comboRateTable[i - 2].start)
           {
               spriteNumPrefix = _spriteNumGPrefix;
               spriteComboName = _spriteComboG;
           }
       }
       // The combo sprite name is updated even when the combo is hidden, so it is already correct
       // when it reappears.
       _combo.spriteName = spriteComboName;

       if (isShow)
       {
           string intString = curCombo.ToString();
           int strLen = intString.Length;
           UISprite[] nums;
           if (strLen % 2 == 0)
           {
               nums = _nums24;
               for (int j = 0; j < _nums13.Length; j++)
               {
                   NGUITools.SetActive(_nums13[j].gameObject, false);
               }
               for (int k = 0; k < _nums24.Length; k++)
               {
                   NGUITools.SetActive(_nums24[k].gameObject, true);
               }
           }
           else
           {
               nums = _nums13;
               for (int l = 0; l < _nums24.Length; l++)
               {
                   NGUITools.SetActive(_nums24[l].gameObject, false);
               }
               for (int m = 0; m < _nums13.Length; m++)
               {
                   NGUITools.SetActive(_nums13[m].gameObject, true);
               }
           }
           // A single digit comes from the odd branch, so nums is _nums13 and the digit goes in
           // the middle slot 1.
           if (strLen == 1)
           {
               NGUITools.SetActive(nums[0].gameObject, false);
               NGUITools.SetActive(nums[2].gameObject, false);
               PlayAni(_nums13, 1, intString[0], spriteNumPrefix);
           }
           else if (strLen == 2)
           {
               // Two digits use the centre slots 1 and 2 of the four-slot row, with the outer
               // slots hidden.
               NGUITools.SetActive(nums[0].gameObject, false);
               NGUITools.SetActive(nums[3].gameObject, false);
               PlayAni(_nums24, 1, intString[0], spriteNumPrefix);
               PlayAni(_nums24, 2, intString[1], spriteNumPrefix);
           }
           else
           {
               // Three or four digits fill the chosen row from slot 0. For example, 1234 sets
               // _nums24 slots 0 to 3 to 1, 2, 3 and 4.
               for (int n = 0; n < strLen; n++)
               {
                   PlayAni(nums, n, intString[n], spriteNumPrefix);
               }
           }
       }
       else
       {
           Array.ForEach<UISprite>(_nums13, (num) => num.gameObject.SetActive(false));
           Array.ForEach<UISprite>(_nums24, (num) => num.gameObject.SetActive(false));
       }
       NGUITools.SetActive(_panelMultiple, curCombo > 0);
       float multiple = ScoreCalculator.GetScoreCalculator().GetComboRate(curCombo);
       int integer = (int)multiple;
       // Keeps one tenths digit, truncated. The 0.0001 nudge stops float error from dropping a
       // digit: 1.3f is stored as about 1.29999995, which gives 2 without the nudge and 3 with it.
       // A rate of 1.25 shows as 1 and 2.
       int decimals = (int)((multiple - integer + 0.0001f) * 10f);
       UIHelper.SetSpriteNameValue(_spriteMultipleNum1, _spriteMultipleNumPrefix + integer);
       UIHelper.SetSpriteNameValue(_spriteMultipleNum2, _spriteMultipleNumPrefix + decimals);
       // Starts at 1.0 (see the field below), so the first rate other than 1.0 animates the panel.
       if (_lastComboCoeff != multiple)
       {
           PlayAni(_panelMultiple);
           _lastComboCoeff = multiple;
       }
   }

    /// <summary>
    /// Swaps one digit's sprite to prefix plus character, and restarts its animation only on a real
    /// change, so an unchanged digit does not flicker each update.
    /// </summary>
    void PlayAni(UISprite[] nums, int i, char text, string spriteNumPrefix)
    {
        string oldSpriteName = nums[i].spriteName;
        nums[i].spriteName = string.Format("{0}{1}", spriteNumPrefix, text);
        if (oldSpriteName != nums[i].spriteName)
        {
            Animation anim = nums[i].gameObject.GetComponent<Animation>();
            anim.Stop();
            anim.Play();
        }
    }

    /// <summary>
    /// Same restart for the multiplier panel, and skipped when it has no Animation component.
    /// </summary>
    void PlayAni(GameObject go)
    {
        Animation anim = go.gameObject.GetComponent<Animation>();
        if (anim != null)
        {
            anim.Stop();
            anim.Play();
        }
    }

    public void Hide()
    {
        NGUITools.SetActive(gameObject, false);
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    private float _lastComboCoeff = 1.0f;
}
