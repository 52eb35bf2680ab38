/*
 * A numeric keypad that edits a comma-formatted unsigned number shown in controlSpriteText. Awake
 * gets the SpriteLink, and Start needs it. Start tags each keypad button with a KeyType and routes
 * all of them to OnKey. OnKey edits the text, re-renders it with commas, and passes the new value
 * to the registered delegate. The text is the only place the value is stored: NowNum parses it
 * back on every read.
 */
using UnityEngine;

public class Calculator : MonoBehaviour
{
    /// <summary>
    /// The limit counts displayed characters, commas included, so "1,234,567" uses 9 of the 10.
    /// </summary>
    private const int MAX_CHAR_NUM = 10;
    public SpriteText controlSpriteText;
    SpriteLink spriteLink;
    CalculatorValueChangeDelegate valueChangeDel;
    ulong maxNum;
    /// <summary>
    /// Until MaxNum is assigned, the Max key reads the hero's current gold. Assigning it switches
    /// to the stored value for good.
    /// </summary>
    bool maxIsHeroGold = true;

    public ulong MaxNum
    {
        get
        {
            if (maxIsHeroGold)
            {
                return Hero.Instance().Gold;
            }
            else return maxNum;
        }
        set
        {
            maxIsHeroGold = false;
            maxNum = value;
        }
    }
    public ulong NowNum
    {
        get { return Utility.StringCommaToUlong(controlSpriteText.Text); }
        set { controlSpriteText.Text = Utility.UlongToStringComma(value); }
    }
    private enum KeyType
    {
        Key_0 = 0,
        Key_1 = 1,
        Key_2 = 2,
        Key_3 = 3,
        Key_4 = 4,

        Key_5 = 5,
        Key_6 = 6,
        Key_7 = 7,
        Key_8 = 8,
        Key_9 = 9,

        /// <summary>
        /// Values above 9 are control keys rather than digits.
        /// </summary>
        Key_00 = 10,
        Key_BackSpace = 11,
        Key_Clear = 12,
        Key_Max = 13,
    }
    void Awake()
    {
        spriteLink = gameObject.GetComponent<SpriteLink>();
        if (spriteLink == null)
        {
            Debug.LogError("spriteLink not got!!");
        }

    }
    /// <summary>
    /// value in ctrlSprite will be changed by tap button
    /// </summary>
    public void SetValueChangeDelegate(CalculatorValueChangeDelegate del)
    {
        valueChangeDel = del;
    }
    /// <summary>
    /// Fourteen buttons, found by name in the SpriteLink, store their KeyType in data. This lets
    /// one handler, OnKey, tell them apart.
    /// </summary>
    void Start()
    {
        UIButton tempBtn;
        tempBtn = spriteLink.GetButton("btn0");
        tempBtn.data = KeyType.Key_0;
        EZValueChangedDelegate del = new EZValueChangedDelegate(OnKey);
        tempBtn.SetValueChangedDelegate(del);

        tempBtn = spriteLink.GetButton("btn1");
        del = new EZValueChangedDelegate(OnKey);
        tempBtn.data = KeyType.Key_1;
        tempBtn.SetValueChangedDelegate(del);

        tempBtn = spriteLink.GetButton("btn2");
        del = new EZValueChangedDelegate(OnKey);
        tempBtn.data = KeyType.Key_2;
        tempBtn.SetValueChangedDelegate(del);

        tempBtn = spriteLink.GetButton("btn3");
        del = new EZValueChangedDelegate(OnKey);
        tempBtn.data = KeyType.Key_3;
        tempBtn.SetValueChangedDelegate(del);

        tempBtn = spriteLink.GetButton("btn4");
        del = new EZValueChangedDelegate(OnKey);
        tempBtn.data = KeyType.Key_4;
        tempBtn.SetValueChangedDelegate(del);

        tempBtn = spriteLink.GetButton("btn5");
        del = new EZValueChangedDelegate(OnKey);
        tempBtn.data = KeyType.Key_5;
        tempBtn.SetValueChangedDelegate(del);

        tempBtn = spriteLink.GetButton("btn6");
        del = new EZValueChangedDelegate(OnKey);
        tempBtn.data = KeyType.Key_6;
        tempBtn.SetValueChangedDelegate(del);

        tempBtn = spriteLink.GetButton("btn7");
        del = new EZValueChangedDelegate(OnKey);
        tempBtn.data = KeyType.Key_7;
        tempBtn.SetValueChangedDelegate(del);

        tempBtn = spriteLink.GetButton("btn8");
        del = new EZValueChangedDelegate(OnKey);
        tempBtn.data = KeyType.Key_8;
        tempBtn.SetValueChangedDelegate(del);

        tempBtn = spriteLink.GetButton("btn9");
        del = new EZValueChangedDelegate(OnKey);
        tempBtn.data = KeyType.Key_9;
        tempBtn.SetValueChangedDelegate(del);

        tempBtn = spriteLink.GetButton("btn00");
        del = new EZValueChangedDelegate(OnKey);
        tempBtn.data = KeyType.Key_00;
        tempBtn.SetValueChangedDelegate(del);

        tempBtn = spriteLink.GetButton("backBtn");
        del = new EZValueChangedDelegate(OnKey);
        tempBtn.data = KeyType.Key_BackSpace;
        tempBtn.SetValueChangedDelegate(del);

        tempBtn = spriteLink.GetButton("maxBtn");
        del = new EZValueChangedDelegate(OnKey);
        tempBtn.data = KeyType.Key_Max;
        tempBtn.SetValueChangedDelegate(del);

        tempBtn = spriteLink.GetButton("clearBtn");
        del = new EZValueChangedDelegate(OnKey);
        tempBtn.data = KeyType.Key_Clear;
        tempBtn.SetValueChangedDelegate(del);
    }
    void OnKey(IUIObject sender)
    {
        // Recovers the KeyType that Start stored on the pressed button.
        KeyType keyType = (KeyType)(int)((IEZDragDrop)sender).Data;
        bool isFull = false;

        //stop input if it has been max char num
        if (controlSpriteText.Text.Length >= MAX_CHAR_NUM)
        {
            isFull = true;
        }
        //status for ctrlText if it is 0
        bool isZero;
        // isZero makes the first digit replace the "0" instead of being appended to it. It also
        // stops the 0 and 00 keys from adding leading zeros.
        if (NowNum == 0) isZero = true;
        else isZero = false;

        switch (keyType)
        {
            case KeyType.Key_0:
                if (!isFull && !isZero) controlSpriteText.Text += "0";
                break;
            case KeyType.Key_1:
                if (!isFull)
                {
                    // For example, "0" plus key 1 gives "1", and "12" plus key 1 gives "121".
                    if (isZero) controlSpriteText.Text = ("1");
                    else controlSpriteText.Text += "1";
                }
                break;
            case KeyType.Key_2:
                if (!isFull)
                {
                    if (isZero) controlSpriteText.Text = ("2");
                    else controlSpriteText.Text += "2";
                }
                break;
            case KeyType.Key_3:
                if (!isFull)
                {
                    if (isZero) controlSpriteText.Text = ("3");
                    else controlSpriteText.Text += "3";
                }
                break;
            case KeyType.Key_4:
                if (!isFull)
                {
                    if (isZero) controlSpriteText.Text = ("4");
                    else controlSpriteText.Text += "4";
                }
                break;
            case KeyType.Key_5:
                if (!isFull)
                {
                    if (isZero) controlSpriteText.Text = ("5");
                    else controlSpriteText.Text += "5";
                }
                break;
            case KeyType.Key_6:
                if (!isFull)
                {
                    if (isZero) controlSpriteText.Text = ("6");
                    else controlSpriteText.Text += "6";
                }
                break;
            case KeyType.Key_7:
                if (!isFull)
                {
                    if (isZero) controlSpriteText.Text = ("7");
                    else controlSpriteText.Text += "7";
                }
                break;
            case KeyType.Key_8:
                if (!isFull)
                {
                    if (isZero) controlSpriteText.Text = ("8");
                    else controlSpriteText.Text += "8";
                }
                break;
            case KeyType.Key_9:
                if (!isFull)
                {
                    if (isZero) controlSpriteText.Text = ("9");
                    else controlSpriteText.Text += "9";
                }
                break;
            case KeyType.Key_00:
                // 00 adds two characters, so it needs the length to be below 9 rather than the 10
                // limit.
                if (controlSpriteText.Text.Length < 9 && !isZero)
                    controlSpriteText.Text += "00";
                break;
            case KeyType.Key_BackSpace:
                if (!isZero)
                {
                    if (NowNum == 0)
                    {
                        controlSpriteText.Text = ("0");
                    }
                    else
                    {
                        // Backspace works on the plain digits, so commas are not counted: 1,234
                        // becomes "1234", then "123", then "123" is shown. A single digit falls
                        // back to "0".
                        string temp = "" + NowNum;
                        if (temp.Length > 1)
                        {
                            temp = temp.Remove(temp.Length - 1);
                            controlSpriteText.Text = Utility.UlongToStringComma(ulong.Parse(temp));
                        }
                        else
                        {
                            controlSpriteText.Text = ("0");
                        }
                    }
                }
                break;
            case KeyType.Key_Clear:
                controlSpriteText.Text = ("0");
                break;
            case KeyType.Key_Max:
                // Max writes the number without commas. The re-render below adds them.
                controlSpriteText.Text = ("" + MaxNum);
                break;
            default:
                break;
        }

        //control the comma
        controlSpriteText.Text = Utility.UlongToStringComma(Utility.StringCommaToUlong(controlSpriteText.Text));

        // The delegate fires on every key press, with the value after re-rendering, even when
        // nothing changed.
        if (valueChangeDel != null) valueChangeDel(NowNum);
    }

    /// <summary>
    /// OnKey always edits whichever SpriteText was set last.
    /// </summary>
    public void SetSpriteText(SpriteText text)
    {
        controlSpriteText = text;
    }


}
