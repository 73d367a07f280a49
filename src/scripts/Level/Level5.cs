/*
 * Runs one level's story through click handlers that each build a DOTween sequence. A pig carries
 * a bride across the screen and then runs downward. Setting the rake in time knocks it out, and
 * setting the prison afterwards wins the level; otherwise timed callbacks report failure. Every
 * handler either queues its sequence behind mainSeq, while animing is true, or kills mainSeq and
 * plays at once. Sprite animations cycle arrays of child objects through InvokeRepeating, and the
 * handlers share the isSetRake, isSuccess, isFailed and isLandlord flags that decide the outcome.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Level5 : LevelBase
{
    /// <summary>
    /// Set only in getBride's fallback branch, so a failed landlord wedding also grants achievement
    /// 1.
    /// </summary>
    private bool isLandlord;                    //是否是地主在成亲
    public GameObject[] landlordNo;
    public GameObject landlordStand;
    public Image landlordNoImg;
    public GameObject[] pigAcross;
    public GameObject[] pigVertical;
    public GameObject image_FlySheep;
    public GameObject image_FlyCover;
    public GameObject imgae_FlyRake;
    public GameObject image_Prison;
    public GameObject masterBride;
    public GameObject daughterBride;
    public GameObject landlordBride;
    public GameObject wukongBride;
    public GameObject daughterOnBack;
    public GameObject landlordOnBack;
    public GameObject wukongOnBack;
    public GameObject pigFaceNormal;
    public GameObject pigFaceFear;
    public RectTransform verticalRectTransform;
    public GameObject[] clound;
    public GameObject[] masterHit;
    public GameObject rakeLie1;
    public GameObject rakeLie2;
    public GameObject pigHit;
    public GameObject rakeHit;
    public GameObject prison;
    public GameObject masterLook;
    /// <summary>
    /// Set by setRake; the master branch of getBride reads it 7 seconds after the downward run
    /// starts to decide whether to fail.
    /// </summary>
    private bool isSetRake;
    /// <summary>
    /// Turns true 0.5 seconds after the rake hit shows the fainted pig, and from then on setPrison
    /// counts as a win.
    /// </summary>
    private bool isSuccess;
    public GameObject pigFaint;
    /// <summary>
    /// While animing is true, handlers append their sequence to mainSeq instead of interrupting it.
    /// </summary>
    private Sequence mainSeq;
    private bool animing;
    private Window_Bag windowBag;
    public Image setPrisonImage;
    public GameObject image_SmallPrison;
    /// <summary>
    /// Kept so setRake can stop the master branch's 14-second downward run before starting its own
    /// move.
    /// </summary>
    private Tweener vRun;
    /// <summary>
    /// Holds the non-master bride sequence so OnDisable can kill it.
    /// </summary>
    private Sequence m_Tweener;
    public GameObject pigFaint2;
    private void Awake()
    {
        SoundManager.Instance.PlayBGM(SoundName.bgm_main);
    }
    private void OnDisable()
    {
        m_Tweener.Kill();
    }

    /// <summary>
    /// The sheep flies to landlordStand over 0.3 s, then hides, and the L5Prison item is added to
    /// the bag from that position.
    /// </summary>
    public void getPrison1() //对应第四个点击事件（绿河梨大王三妹子分支，猪妖倒地）
    {
        windowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Sequence tweener1 = DOTween.Sequence().AppendCallback(() => 
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_sheep);
            image_FlySheep.transform.DOMove(landlordStand.transform.position, 0.3f); 
        }).AppendInterval(0.3f).AppendCallback(() => 
        {
            image_FlySheep.SetActive(false);
            image_SmallPrison.SetActive(false);
            windowBag.GetItem("L5Prison", true, landlordStand.transform.position);
        }).SetAutoKill(false).Pause();
        // Queued path: block input with the loading background, pause the pointer hint, and start
        // this sequence when mainSeq reaches it; otherwise mainSeq is dropped and this plays now.
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(() => { tweener1.Play(); });
        }
        else
        {
            mainSeq.Kill();
            tweener1.Play();
        }
    }

    public void getPrison() //对应第三个大王点击事件（猪妖倒地）
    {
        // Shows landlordNo[0], swaps it for landlordNo[1], then reveals landlordStand and makes
        // landlordNoImg clickable, in 0.4 s steps.
        Sequence tweener = DOTween.Sequence().AppendCallback(() => { landlordNo[0].SetActive(true); }).AppendInterval(0.4f).AppendCallback(() => { landlordNo[0].SetActive(true); })
            .AppendInterval(0.4f).AppendCallback(() => { landlordNo[0].SetActive(false); landlordNo[1].SetActive(true); }).AppendInterval(0.4f).
            AppendCallback(() => { landlordNo[1].SetActive(false); landlordStand.SetActive(true); landlordNoImg.raycastTarget = true; }).SetAutoKill(false).Pause();

        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(() => { tweener.Play(); });
        }
        else
        {
            mainSeq.Kill();
            tweener.Play();
        }
    }

    public void getBride()   //对应新娘无逻辑
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_pigCharacterSang);
        SoundManager.Instance.StopBGM();
        Sequence tweener = null;
        // Master branch: crossing for 3 s, a 1.5 s fight cloud, then a 14 s run toward y = -800,
        // with a failure check 7 s into that run.
        if (masterBride.activeInHierarchy)//大王
        {
            tweener = DOTween.Sequence().AppendInterval(0.4f).AppendCallback(() =>
            {
                switchSprit(pigAcross, "pigAcrossMethod", 0.18f);
                pigAcross[0].transform.parent.transform.DOLocalMoveX(0, 3f).SetEase(Ease.Linear);
            }).AppendInterval(3f).AppendCallback(() => 
            {
                masterBride.SetActive(false);
                pigAcross[0].transform.parent.gameObject.SetActive(false);
                switchSprit(clound, "cloundMethod", 0.2f);
                SoundManager.Instance.PlayEffect(SoundName.effect_fight);
            })
            .AppendInterval(1.5f).AppendCallback(() =>
            {
                clound[0].transform.parent.gameObject.SetActive(false);
                // From here a prison can be placed; setPrison decides whether it is a win.
                setPrisonImage.raycastTarget = true;
                rakeLie1.SetActive(true);
                switchSprit(masterHit, "masterHitMethod", 0.2f);
                switchSprit(pigVertical, "pigVerticalMethod", 0.2f);
                vRun = verticalRectTransform.DOLocalMoveY(-800, 14f).SetEase(Ease.Linear);
            })
            .AppendInterval(7f).AppendCallback(() =>
            {
                if (!isSetRake)
                {
                    // No rake was set within 7 s, so the level fails with achievement 2.
                    Failed(0, 0, 5f);
                    GetAchieve(2);
                }
            }).SetAutoKill(false).Pause();
        }
        else
        {
            // Picks the visible bride in priority order: wukong, then daughter, then the landlord
            // as fallback.
            GameObject bride = null;
            GameObject onBack = null;
            if (wukongBride.activeInHierarchy)
            {
                bride = wukongBride;
                onBack = wukongOnBack;
            }
            else if (daughterBride.activeInHierarchy)
            {
                bride = daughterBride;
                onBack = daughterOnBack;
            }
            else
            {
                bride = landlordBride;
                onBack = landlordOnBack;
                isLandlord = true;
            }

            tweener = m_Tweener = DOTween.Sequence().AppendCallback(() =>
            {
            }).AppendInterval(0.4f).AppendCallback(() =>
            {
                switchSprit(pigAcross, "pigAcrossMethod", 0.18f);
                pigAcross[0].transform.parent.transform.DOLocalMoveX(0, 3f).SetEase(Ease.Linear);
            })
            .AppendInterval(3f).AppendCallback(() => 
            {
                // In this branch the pig runs off with the bride on its back over 7 s toward y =
                // -700.
                setPrisonImage.raycastTarget = true;
                pigAcross[0].transform.parent.gameObject.SetActive(false);
                bride.SetActive(false);
                pigFaceNormal.SetActive(true);
                switchSprit(pigVertical, "pigVerticalMethod", 0.2f);
                verticalRectTransform.DOLocalMoveY(-700, 7f).SetEase(Ease.Linear);
                onBack.SetActive(true);

            })
            .AppendInterval(7f).AppendCallback(() =>//落空
            {
                // No flag is checked here: this branch reaches Failed after its 7 s run in every
                // case.
                Failed(0, 0, 0.5f);
                if (isLandlord)
                {
                    GetAchieve(1);
                }
            });
        }
        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(() => { tweener.Play(); });
        }
        else
        {
            mainSeq.Kill();
            tweener.Play();
        }
    }

    public void setPrison() //对应设置牢笼无逻辑
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_prison);
        // Winning needs the pig knocked down by setRake first; the prison then fades in over 2 s.
        if (isSuccess)
        {
            Success(1, 1, 3f); //成功进牢笼
            GetAchieve(0);
            // Clearing isFailed stops the 7-second failure callback in setRake from firing.
            isFailed = false;
            pigFaint.SetActive(false);
            SoundManager.Instance.PlayEffect(SoundName.effect_pigShout, 2f);
            pigFaint2.SetActive(true);
            prison.SetActive(true);
            prison.GetComponent<Image>().DOFade(1, 2);
        }
        else
        {
            // Without the knockdown the cage is dropped where the running pig currently is, and
            // nothing is won.
            prison.transform.position = pigVertical[0].transform.position;
            prison.SetActive(true);
            prison.GetComponent<Image>().DOFade(1, 2);
        }
    }

    public void setRake()
    {
        isSetRake = true;
        // Stops the 14 s run from getBride so the two vertical moves don't fight over the
        // position.
        vRun.Kill();
        float verticalY = verticalRectTransform.localPosition.y;
        float time = 0;
        // Time comes out as the distance to y = -240 at 170 units per second. Example: y = 100
        // gives (100+240)/170 = 2 s; y = -410 gives |240-410|/170 = 1 s.
        if (verticalY > 0)
        {
            time = (verticalY + 240) / 170;
        }
        else
        {
            time = Mathf.Abs(240 + verticalY) / 170;
        }
        verticalRectTransform.DOLocalMoveY(-240, time).SetEase(Ease.Linear);


        Sequence tweener = DOTween.Sequence().AppendInterval(time).AppendCallback(() => 
        {
            //播放放耙动画
            verticalRectTransform.gameObject.SetActive(false);
            masterLook.SetActive(true);
            rakeLie2.SetActive(false);
            pigHit.SetActive(true);
            SoundManager.Instance.PlayEffect(SoundName.effect_hit);
        })
        .AppendInterval(0.5f).AppendCallback(() => 
        {
            pigHit.SetActive(false);
            pigFaint.SetActive(true);
            isSuccess = true;
        })
        .AppendInterval(7f).AppendCallback(() => 
        {
            // Still true 7 s after the knockdown means no prison was set, so the pig wakes, looks
            // afraid and runs off to -800.
            if (isFailed)
            {
                Failed(0, 0, 3f);
                GetAchieve(2);
                pigFaint.SetActive(false);
                masterHit[0].transform.parent.gameObject.SetActive(false);
                verticalRectTransform.gameObject.SetActive(true);
                verticalRectTransform.DOLocalMoveY(-800, 6).SetEase(Ease.Linear);
                pigFaceNormal.SetActive(false);
                pigFaceFear.SetActive(true);
            }       
        }).SetAutoKill(false).Pause();

        if (animing)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            m_WindowGame.m_PointerTrans.DOPause();
            mainSeq.AppendCallback(() => { tweener.Play(); });
        }
        else
        {
            mainSeq.Kill();
            tweener.Play();
        }
    }

    public void chanceTimeT(ref float timeT)
    {
        // Always replaces the caller's value with 10.
        timeT = 10;
    }
    /// <summary>
    /// Starts true and is cleared only by a successful setPrison.
    /// </summary>
    private bool isFailed = true;
    /// <summary>
    /// Frame indexes: switchCount for pigVertical, switchCount2 for masterHit, switchCount3 for
    /// pigAcross, switchCount4 for clound; count tracks full cloud loops.
    /// </summary>
    int switchCount;
    int switchCount2;
    int switchCount3;
    int switchCount4;
    int switchCount5;
    int count;

    public void pigAcrossMethod()
    {
        // Frame cycle for a 3-item array: index 0 hides the last item and shows item 0, 1 and 2
        // each hide the previous item, then at 3 the index resets and the tick does nothing, so
        // the last frame holds one extra interval.
        if (switchCount3 > pigAcross.Length - 1)
        {
            switchCount3 = 0;
            return;
        }
        if (switchCount3 == 0)
        {
            pigAcross[pigAcross.Length - 1].SetActive(false);
            pigAcross[switchCount3].SetActive(true);
            switchCount3++;
        }
        else
        {
            pigAcross[switchCount3 - 1].SetActive(false);
            pigAcross[switchCount3].SetActive(true);
            switchCount3++;
        }
    }

    public void pigVerticalMethod()
    {
        if (switchCount > pigVertical.Length - 1)
        {
            switchCount = 0;
            return;
        }
        if (switchCount == 0)
        {
            pigVertical[pigVertical.Length - 1].SetActive(false);
            pigVertical[switchCount].SetActive(true);
            switchCount++;
        }
        else
        {
            pigVertical[switchCount - 1].SetActive(false);
            pigVertical[switchCount].SetActive(true);
            switchCount++;
        }
    }

    public void cloundMethod()
    {
        if (switchCount4 > clound.Length - 1)
        {
            switchCount4 = 0;
            count++;
            // After the fourth full pass the cloud animation stops itself.
            if (count == 4)
            {
                CancelInvoke("cloundMethod");
            }
            return;
        }
        if (switchCount4 == 0)
        {
            clound[clound.Length - 1].SetActive(false);
            clound[switchCount4].SetActive(true);
            switchCount4++;
        }
        else
        {
            clound[switchCount4 - 1].SetActive(false);
            clound[switchCount4].SetActive(true);
            switchCount4++;
        }
    }

    public void masterHitMethod()
    {
        if (switchCount2 > masterHit.Length - 1)
        {
            switchCount2 = 0;
            return;
        }
        if (switchCount2 == 0)
        {
            masterHit[masterHit.Length - 1].SetActive(false);
            masterHit[switchCount2].SetActive(true);
            switchCount2++;
        }
        else
        {
            masterHit[switchCount2 - 1].SetActive(false);
            masterHit[switchCount2].SetActive(true);
            switchCount2++;
        }
    }

    public void switchSprit(GameObject[] gos, string methodName, float intervalTime)
    {
        // Calls the named method every intervalTime seconds after a 0.1 s delay; only cloundMethod
        // ever stops its own repeat.
        InvokeRepeating(methodName, 0.1f, intervalTime);
    }
}
