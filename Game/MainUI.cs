/*
 * Drives the main menu screen. Start wires the buttons, and enable calls init_ui_info, which fills
 * the rank badge, plane picker, star rating and hint badges. It also runs a two-stage timed sale
 * whose countdown Update ticks once per second. The plane carousel keeps CurIndex as a position in
 * Planelist and CurPlane as the plane id at that position, and the two must move together. Most
 * buttons hide this screen through disable, which stores CurPlane as the start plane and global
 * plane before MenuUIController opens the next screen. Sale stage, start time, player level and
 * first-run flags are read from and written to MenuPlayerprefs.
 */
using UnityEngine;
using System.Collections.Generic;
using IMO;
using System;

public class MainUI : MonoBehaviour
{
    /// <summary>
    /// Set to this GameObject on the first enable call; disable hides it, so disable expects enable
    /// to have run.
    /// </summary>
    GameObject uiobj;

    public UIEventListener rewardbtn;
    public UIEventListener storebtn;
    public UIEventListener battlebtn;
    public UIEventListener challengebtn;
    public UIEventListener moregamebtn;

    public UIEventListener lastbtn;
    public UIEventListener nextbtn;
    public UIEventListener salebtn;

    public UIEventListener dailybtn;
    public UIEventListener settingbtn;
    public UIEventListener boxbtn;

    public GameObject saleobj;
    public UILabel saletimelabel;

    public UISprite lastsp;
    public UISprite nextsp;

    /// <summary>
    /// CurPlane holds a plane id from Planelist and CurIndex its position there; changePlane and
    /// the last/next handlers update both, and selectpoint sits on points[CurIndex].
    /// </summary>
    int CurPlane=0;
    int CurIndex;
    public List<int> Planelist;

    /// <summary>
    /// Indicator dots, one per unlocked plane; dots past Planelist.Count are hidden, so the array
    /// length caps how many planes get a dot.
    /// </summary>
    public UISprite[] points;
    public Transform selectpoint;

    public UILabel planelevellabel;
    public UILabel planenamelabel;

    public UISprite currankflag;
    public UILabel currankname;
    public UIEventListener junxianbtn;
    public UISprite[] forstars;

    public TweenPosition downlineanima;
    public TweenAlpha midareaanima;
    public Transform downlinetra;
    public UIWidget midareawi;

    public UISprite moregamehint;
    public UISprite rewardhint;
    public UISprite challengehint;
    public UISprite dailyhint;
    public UISprite storehint;
    /// <summary>
    /// Length of each sale window in seconds: 48 × 3600 = 172800, which is 48 hours.
    /// </summary>
    int saletime = 48 * 3600;
    bool showsaletime = false;
    /// <summary>
    /// Start of the sale in DateTime ticks, since show_saleui subtracts it from DateTime.Now.Ticks.
    /// </summary>
    long sale_starttime;
    long curtime;
    int intersec;
    /// <summary>
    /// Seconds left in the running sale; static and public, so it is one value shared by every
    /// MainUI and readable elsewhere. Update lowers it by one per elapsed second.
    /// </summary>
    public static int caltime=0;
    float temptime=0;

    /// <summary>
    /// Value from the challenge screen's Gethintinfo, read in showhint; -1 means no hint.
    /// OnClickchallengeBtn passes it on, and it stays 0 until showhint has run.
    /// </summary>
    int chahintid;

    void Start()
    {
        // The store and battle handlers are added with +=, so they join any delegates already on
        // those listeners; the other buttons replace theirs with =.
        rewardbtn.onClick = OnClickrewardBtn;
        storebtn.onClick += OnClickstoreBtn;
        battlebtn.onClick += OnClickbattleBtn;
        challengebtn.onClick = OnClickchallengeBtn;

        lastbtn.onClick = OnClicklastBtn;
        nextbtn.onClick = OnClicknextBtn;
        junxianbtn.onClick = OnClickjunxianBtn;

        moregamebtn.onClick = OnClickmoregameBtn;
        salebtn.onClick = OnClicksaleBtn;
        dailybtn.onClick = OnClickdailyBtn;
        settingbtn.onClick = OnClicksetBtn;
        boxbtn.onClick = OnClickboxbtn;
    }

    // Update is called once per frame
    bool clickflag = false;
    /// <summary>
    /// clickflag and clicktime form a one-second lockout for the last/next buttons: a click sets
    /// the flag and Update clears it once clicktime reaches 1.
    /// </summary>
    float clicktime = 0;
    void Update()
    {
        if(clickflag==true)
        {
            clicktime+=Time.deltaTime;
            if(clicktime>=1)
            {
                clickflag=false;
                clicktime=0;
            }
        }


        if(showsaletime == true)
        {
            // temptime gathers frame time so the countdown ticks once per real second, not once
            // per frame; any remainder past 1 is dropped when it resets to 0.
            temptime+=Time.deltaTime;
            if(temptime>=1)
            {
                temptime=0;
                caltime--;
                saletimelabel.text = MyMath.longtimeset(caltime);
                // On expiry the stages change as in show_saleui. From saleid 0, a player at level
                // 17 or above goes straight to a fresh 48-hour second sale via save_sale(2), and
                // others get save_sale(1). Any other saleid ends the sale with save_sale(3).
                if(caltime<=0)
                {   //第一次用完
                    if(MenuPlayerprefs.instance.saleid==0)
                    {
                        if(MenuPlayerprefs.instance.curgamelevel>=17)
                        {
                            MenuPlayerprefs.instance.save_sale(2);
                            NGUITools.SetActive(saleobj,true);
                            showsaletime=true;
                            caltime = saletime;
                        }
                        else
                        {
                            MenuPlayerprefs.instance.save_sale(1);
                            showsaletime=false;
                            NGUITools.SetActive(saleobj,false);
                        }
                    }//第二次用完
                    else
                    {
                        MenuPlayerprefs.instance.save_sale(3);
                        showsaletime=false;
                        NGUITools.SetActive(saleobj,false);
                    }
                }
            }

        }
        
    }

    /// <summary>
    /// Lets the intro animation play only on the first init_ui_info call in this component's life;
    /// later enables skip it.
    /// </summary>
    bool isfirstshow = true;

    /// <summary>
    /// Order matters: personinfo_show sets curexpdata, which showhint later reads, and
    /// readstartplane must run before changePlane reads StartPlane. showhint is delayed 0.3 s and
    /// checks that the main menu is still current. While the first-run guide shows (menufirst 1),
    /// widgets snap to their end positions instead of animating.
    /// </summary>
    public void init_ui_info()
    {
        personinfo_show();
        
        MenuPlayerprefs.instance.readStoreData();
        MenuPlayerprefs.instance.readstartplane();
        changePlane();
        Invoke("showhint",0.3f);

        if(MenuPlayerprefs.instance.menufirst==1)
        {
            isfirstshow = false;
            setfixedpos();
            MenuUIController.instance.enable_guideui(true);
        }
        else if(isfirstshow==true)
        {
            Invoke("showAnima",0.6f);
            isfirstshow=false;
        }

        show_saleui();
    }

    /// <summary>
    /// Rebuilds the plane picker from the unlocked list, with dots 24 units apart and centred on x
    /// = 0. With 4 planes, left = -12 - 24 * (3 / 2) = -36, giving -36, -12, 12, 36; with 3 planes,
    /// left = -24 * 1 = -24, giving -24, 0, 24. If StartPlane is not in the list, CurIndex and
    /// selectpoint keep their previous values.
    /// </summary>
    public void changePlane()
    {
        CurPlane = MenuPlayerprefs.instance.StartPlane;
        Planelist = MenuPlayerprefs.instance.GetUnlockPlane();

        int left;
        if(Planelist.Count%2==0)
        {
            left = -12-24* ((Planelist.Count-1)/2);
        }
        else
        {
            left = -24* (Planelist.Count/2);
        }
       
        for(int i=0;i<points.Length;i++)
        {
            if(i<Planelist.Count)
            {
               points[i].transform.localPosition = new Vector3(left+24*i,40,0);
               points[i].enabled=true;
               if(CurPlane == Planelist[i])
               {
                   selectpoint.parent = points[i].transform;
                   selectpoint.localPosition = Vector3.zero;
                   CurIndex = i;
               }
            }
            else
            {
                points[i].enabled=false;
            }
        }

        // The arrow sprites show only when there is more than one plane to cycle through.
        if(Planelist.Count>1)
        {
            lastsp.enabled = true;
            nextsp.enabled = true;
        }
        else
        {
            lastsp.enabled = false;
            nextsp.enabled = false;
        }
        showplane();
    }

    /// <summary>
    /// Works out the sale state when the menu opens. For saleid 0 or 2 it counts the seconds since
    /// the stored start ticks. For example, a start 10 hours ago gives intersec 36000 and caltime
    /// 172800 - 36000 = 136800. Saleid 1 waits for level 17 and then starts the second sale at a
    /// full 48 hours. Any other saleid keeps the sale hidden.
    /// </summary>
    public void show_saleui()
    {
        
        if(MenuPlayerprefs.instance.saleid==0 || MenuPlayerprefs.instance.saleid==2)
        {
        
            sale_starttime = Int64.Parse(MenuPlayerprefs.instance.SaleStartTime);
            // A stored start time of 1 is treated as "not started yet", so save_sale(0) is called
            // to record the start. sale_starttime itself is not re-read here.
            if(sale_starttime==1)
            {
                MenuPlayerprefs.instance.save_sale(0);//开始时间
            }

            curtime = System.DateTime.Now.Ticks;   
            // A negative gap, from a clock moved back, is clamped to 0.
            intersec = (int)((curtime - sale_starttime)/ TimeSpan.TicksPerSecond);  //得到相差的秒数
            if(intersec<0)
            {
               intersec = 0;
            }
            caltime = saletime-intersec;
            if(caltime>0)
            {
                NGUITools.SetActive(saleobj,true);
                showsaletime=true;
            }
            else
            {
                // The sale ran out while the menu was closed, so the same stage changes apply as
                // in the per-second check in Update.
                if(MenuPlayerprefs.instance.saleid==0)
                {
                    if(MenuPlayerprefs.instance.curgamelevel >= 17)
                    {
                        MenuPlayerprefs.instance.save_sale(2);
                        NGUITools.SetActive(saleobj,true);
                        showsaletime=true;
                        caltime = saletime;
                    }
                    else
                    {
                        MenuPlayerprefs.instance.save_sale(1);
                        showsaletime=false;
                        NGUITools.SetActive(saleobj,false);
                    }
                }
                else
                {
                    MenuPlayerprefs.instance.save_sale(3);
                    showsaletime=false;
                    NGUITools.SetActive(saleobj,false);
                }
                
            }
           
        }
        else if(MenuPlayerprefs.instance.saleid==1)
        {
            if(MenuPlayerprefs.instance.curgamelevel >= 17)
            {
                MenuPlayerprefs.instance.save_sale(2);
                        NGUITools.SetActive(saleobj,true);
                        showsaletime=true;
                        caltime = saletime;
            }
            else
            {
                showsaletime=false;
                NGUITools.SetActive(saleobj,false);
            }
        }
        else
        {
            showsaletime=false;
            NGUITools.SetActive(saleobj,false);
        }
       
    }



    /// <summary>
    /// Fills the level and name labels from MenuDataController.PlaneData[CurPlane], so CurPlane
    /// must be a valid index there. The 3D preview updates only when a ShowController instance
    /// exists.
    /// </summary>
    public void showplane()
    {
        planelevellabel.text = string.Empty+ MenuDataController.instance.PlaneData[CurPlane].level;
        planenamelabel.text = MenuDataController.instance.PlaneData[CurPlane].name;

        if(ShowController.instance!=null)
        {
            ShowController.instance.showplane(CurPlane);
        }
       
        show_star();
    }

    /// <summary>
    /// The rating is scaled by ten and truncated. A star value of 3.5 gives total 35, bigstar 3 and
    /// half true, so sprites 0-2 show full stars, sprite 3 a half star and the rest are hidden. A
    /// value of 3.04 gives 30 and no half star, and any nonzero tenth counts as a half.
    /// </summary>
    public void show_star()
    {
       
       int total = (int)(MenuDataController.instance.PlaneData[CurPlane].star*10);
       int bigstar = total/10;
       bool half = total%10 != 0;
       for(int i = 0; i< forstars.Length;i++)
       {
           if(i<bigstar)
           {
               forstars[i].spriteName = "JS_xing2";
               forstars[i].enabled = true;
           }
           else if(i == bigstar && half)
           {
               forstars[i].spriteName = "JS_banXing";
               forstars[i].enabled = true;
           }
           else
           {
               forstars[i].enabled = false;
           }
       }
    }

    //init default,effect turn to false
    public void showAnima()
    {
         MenuUIController.instance.uplineui.parentanimaPF();
         midareaanima.PlayForward();
         downlineanima.PlayForward();
    }

    /// <summary>
    /// Puts the upper bar, middle area and lower bar straight into the state the intro animation
    /// ends in, for when the animation is skipped.
    /// </summary>
    public void setfixedpos()
    {
        MenuUIController.instance.uplineui.setfixedpos();
        midareawi.alpha = 1;
        downlinetra.localPosition = Vector3.zero;
    }

    //init default,hint turn to false,enable hint
    public void showhint()
    {
        if(MenuBackController.instance.curstate!=MenuUIState.mainui)
        {
            return ;
        }
        if(MenuPlayerprefs.instance.firstshowgame == 0)
        {
            moregamehint.enabled = true;
        }
        if(MenuUIController.instance.rewardui.GetHintinfo())
        {
            rewardhint.enabled = true;
        }
        chahintid = MenuUIController.instance.challengeui.Gethintinfo();
        if(chahintid != -1)
        {
            challengehint.enabled = true;
        }
        if(Platform.GetBonusCount()!=-1)
        {
            dailyhint.enabled=true;
        }
        else
        {
            dailyhint.enabled=false;
        }
        if(MenuUIController.instance.garageui.show_hintflag(curexpdata.level)==true)
        {
            storehint.enabled=true;
        }
        else
        {
            storehint.enabled=false;
        }

        if(MenuPlayerprefs.instance.popsaleflag==1)
        {
            if(MenuPlayerprefs.instance.menufirst==0)
            {
                OnClicksaleBtn(null);
                MenuPlayerprefs.instance.set_popsaleflag();
            }
        }
    }

    public void dis_dailyhint()
    {
        dailyhint.enabled=false;
    }

    /// <summary>
    /// Rank levels are capped at 19 for display, and that cap is written back into curexpdata. The
    /// badge sprite name is the level, a dot and the rank name, so level 7 gives "7." followed by
    /// the name. Levels 15 and up use the larger 56×48 badge, and lower ones use 40×44.
    /// </summary>
    public void personinfo_show()
    {
        curexpdata = MenuPlayerprefs.instance.GetExp();
        if(curexpdata.level>=19)
        {
            curexpdata.level = 19;
            currankflag.spriteName = "19." +curexpdata.name;
            currankname.text = curexpdata.name;
            currankflag.SetDimensions(56,48);
            return;
        }
        currankflag.spriteName = string.Empty +curexpdata.level +"."+curexpdata.name;
        currankname.text = curexpdata.name;

        if(curexpdata.level>=15)
        {
            currankflag.SetDimensions(56,48);
        }
        else
        {
            currankflag.SetDimensions(40,44);
        }

    }

    /// <summary>
    /// Steps back one plane with wrap-around: with 3 planes and CurIndex 0, (0 - 1 + 3) % 3 = 2.
    /// Ignored during the one-second lockout or when only one plane is unlocked.
    /// </summary>
    public void OnClicklastBtn(GameObject btn)
    {
        if(clickflag==true)
        {
            return;
        }
        if(Planelist.Count==1)
        {
            return;
        }
        clickflag=true;
        AudioController.instance.play(AudioType.UI_BTN1);
        CurIndex = (CurIndex -1 + Planelist.Count) % Planelist.Count;
        CurPlane = Planelist[CurIndex];
        selectpoint.parent = points[CurIndex].transform;
        selectpoint.localPosition = Vector3.zero;
        showplane();
    }

    public void OnClicknextBtn(GameObject btn)
    {
        if(clickflag==true)
        {
            return;
        }
        if(Planelist.Count==1)
        {
            return;
        }
         clickflag=true;
        AudioController.instance.play(AudioType.UI_BTN1);
        // Wraps forward: with 3 planes, CurIndex 2 becomes (2 + 1 + 3) % 3 = 0.
        CurIndex = (CurIndex + 1 + Planelist.Count) % Planelist.Count;
        CurPlane = Planelist[CurIndex];

        selectpoint.parent = points[CurIndex].transform;
        selectpoint.localPosition = Vector3.zero;
        showplane();
    }

    /// <summary>
    /// Opens the reward screen with argument 1, while the box button passes 0; both clear the
    /// reward badge and hide this screen first.
    /// </summary>
    public void OnClickrewardBtn(GameObject btn)
    {
        AudioController.instance.play(AudioType.UI_BTN);

        
        if(rewardhint.enabled==true)
        {
            rewardhint.enabled=false;
        }
        disable();
        MenuUIController.instance.enable_rewardui(1);
    }

    public void OnClickjunxianBtn(GameObject btn)
    {
        AudioController.instance.play(AudioType.UI_BTN);
        MenuUIController.instance.enable_junxianui();
    }

    /// <summary>
    /// Marks the more-games entry as seen on the first press, then hands off to the platform's
    /// more-games page; no click sound is played.
    /// </summary>
    public void OnClickmoregameBtn(GameObject btn)
    {
        if(MenuPlayerprefs.instance.firstshowgame == 0)
        {
            MenuPlayerprefs.instance.Setfirstmoregame();
        }
        if(moregamehint.enabled==true)
        {
            moregamehint.enabled=false;
        }
        Platform.ShowMoreGames();
    }

    /// <summary>
    /// Opens the first or second sale screen for saleid 0 or 2, and does nothing for other stages.
    /// A null button, as from showhint, skips the click sound.
    /// </summary>
    public void OnClicksaleBtn(GameObject btn)
    {
        if(btn!=null)
        {
            AudioController.instance.play(AudioType.UI_BTN);
        }
        if(MenuPlayerprefs.instance.saleid==0)
        {
            MenuUIController.instance.enable_saleui1();
        }
        else if(MenuPlayerprefs.instance.saleid==2)
        {
            MenuUIController.instance.enable_saleui2();
        }
    }

    /// <summary>
    /// Called with the purchased id. For 12 it closes the first sale screen; at level 17 or above
    /// it restarts the countdown at a full 48 hours, and otherwise it hides the sale. For 13 it
    /// closes the second sale screen and hides the sale entry.
    /// </summary>
    public void sale_buyok(int id)
    {
        if(id==12)
        {
            MenuUIController.instance.saleui1.disable();
            if(MenuPlayerprefs.instance.curgamelevel >= 17)
            {
                        NGUITools.SetActive(saleobj,true);
                        showsaletime=true;
                        caltime = saletime;
            }
            else
            {
                showsaletime=false;
                NGUITools.SetActive(saleobj,false);
            }
            
        }
        else if(id==13)
        {
            MenuUIController.instance.saleui2.disable();
            showsaletime=false;
            NGUITools.SetActive(saleobj,false);
        }
    }

    /// <summary>
    /// Opens the daily bonus when the platform's server time is positive or exactly -1; any other
    /// value, such as 0, shows a network-failure toast instead.
    /// </summary>
    public void OnClickdailyBtn(GameObject btn)
    {
        if(Platform.GetServerTime() > 0 || Platform.GetServerTime() == -1)
        {
            AudioController.instance.play(AudioType.UI_BTN);
            MenuUIController.instance.enable_dailybonusui();
        }
        else
        {
            Platform.ToastLong("Network failure, please check the network!");
        }
        
    }

    public void OnClickboxbtn(GameObject btn)
    {
        AudioController.instance.play(AudioType.UI_BTN);
        if(rewardhint.enabled==true)
        {
            rewardhint.enabled=false;
        }
        disable();
        MenuUIController.instance.enable_rewardui(0);
    }

    public void OnClicksetBtn(GameObject btn)
    {
        AudioController.instance.play(AudioType.UI_BTN);
        MenuUIController.instance.enable_optionui();
    }

    /// <summary>
    /// StoreGoFun in MenuBackController calls this with null, which skips the sound there; the
    /// garage opens on CurPlane.
    /// </summary>
    public void OnClickstoreBtn(GameObject btn)
    {
        if(btn!=null)
        {
            AudioController.instance.play(AudioType.UI_BTN);
        }
        disable();
        MenuUIController.instance.enable_garage(CurPlane);
    }

    public void OnClickbattleBtn(GameObject btn)
    {
        AudioController.instance.play(AudioType.UI_BTN);
        disable();
        MenuUIController.instance.enable_battleui();
    }

    /// <summary>
    /// Passes the hint id gathered by showhint to the challenge screen; the badge is cleared after
    /// that screen is enabled.
    /// </summary>
    public void OnClickchallengeBtn(GameObject btn)
    {
        if(btn!=null)
        {
            AudioController.instance.play(AudioType.UI_BTN);
        }
        disable();
        MenuUIController.instance.enable_challengeui(chahintid);
        if(challengehint.enabled==true)
        {
            challengehint.enabled=false;
        }
    }

    /// <summary>
    /// Rank data loaded by personinfo_show, with its level capped at 19; showhint reads that level
    /// for the store badge.
    /// </summary>
    expdata curexpdata;
    /// <summary>
    /// Shows this screen, registers the gem video callback, then rebuilds all its content through
    /// init_ui_info.
    /// </summary>
    public void enable()
    {
        Debug.Log("+++ MainUI.enable() : Void");
        Adunion4Unity.Instance.ShowDelayFullScreen("15");
        Adunion4Unity.Instance.ShowVideoIcon(1);
        GalriTraUtils.THIS.temp = 0;
        AdVedioCallBack.Instance.SetCallback(MenuPlayerprefs.instance.VideoCallBackGem);
        if(uiobj==null)
        {
            uiobj=gameObject;
        }
        NGUITools.SetActive(uiobj,true);
        init_ui_info();
    }

    /// <summary>
    /// Hides the screen and saves CurPlane as the start plane, so the next init_ui_info reopens on
    /// the same plane; the global plane data is updated as well.
    /// </summary>
    public void disable()
    {
        Debug.Log("+++ MainUI.disable() : Void");
        Adunion4Unity.Instance.CancelPauseAd();
        Adunion4Unity.Instance.HiddenVideoIcon();
        NGUITools.SetActive(uiobj,false);
        MenuPlayerprefs.instance.savestartplane(CurPlane);
        SetGlobalPlaneInfo();
    }

    /// <summary>
    /// Copies CurPlane into GlobalInf's current player attributes and into MenuDataController, so
    /// code outside this screen can use the chosen plane.
    /// </summary>
    public void SetGlobalPlaneInfo()
    {
        //按游戏现在的逻辑，必须存储下来，
        GlobalInf.CurPlayerAtt.planeindex = CurPlane;
        
        MenuDataController.instance.SetGlobalWeapon(CurPlane);
    }
}
