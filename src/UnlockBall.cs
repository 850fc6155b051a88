using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Skin selection and unlock: per-skin unlocked flags are kept in PlayerPrefs as "SkinUnlocked"
/// plus the index.
/// </summary>
public class UnlockBall : MonoBehaviour
{
    public Material[] skins;
    public Material lockMat;//The material of locked skins show
    
    public string[] names;
    public Text nameText;
    public int curSelection;
    public Renderer previewBall;
    public Renderer sequenceBall;
    public Image playBtn;//Button that takes to Game Scene
    public Image playBtnRaycastTarget;
    public Color lockedColour;

    public Animation previewBallAnim;
    string ballInRight = "PreviewBallInRight";
    string ballOutRight = "PreviewBallOutRight";
    string ballInLeft = "PreviewBallInLeft";
    string ballOutLeft = "PreviewBallOutLeft";
    public ParticleSystem particles;
    public bool canScroll;
    int curSkinID;

    List<Material> unlockableSkins = new List<Material>();//Material with locked skins that can be unlocked at that time
    string curSkin = "CurrentSkin";//Key to get the player's current skin
    string skinUnlocked = "SkinUnlocked";//Key to get if player unlocked current skin or not
    public RandomParticles randomParticles;
    public CamShake camShake;
    public AudioSource source;
    public AudioClip whoosh;
    public AudioClip skinSwap;
    public AudioClip reward;
    public GameManager gameManager;
    public Coins coins;
    public Image unlockBtn;
    public Animation unlockBtnAnim;
    public Animator unlockTextAnim;

    WaitForSeconds sequenceStart = new WaitForSeconds(0.175f);
    WaitForSeconds skinSwapSequence = new WaitForSeconds(0.1f);
    WaitForSeconds sequenceEnd = new WaitForSeconds(4f);
    WaitForSeconds ballChange = new WaitForSeconds(0.4f);

    private void Awake()
    {
        // A missing key keeps the field default of 0, the first skin.
        curSkinID = PlayerPrefs.GetInt(curSkin, curSkinID);
        InitialiseSkins();        
    }

    public Material GetCurrentSkin()//Get material to set for level ball
    {
        curSkinID = PlayerPrefs.GetInt(curSkin, curSkinID);
        return skins[curSkinID];
    }

    public int GetCurrentSkinIndex()//Get index of the current skin
    {
        return curSkinID;
    }

    public bool CanUnlockSkin()
    {
        bool canUnlock = true;

        if(unlockableSkins.Count > 0)
        {
            canUnlock = true;
        }
        else
        {
            canUnlock = false;
        }

        return canUnlock;
    }

    void InitialiseSkins()
    {
        curSelection = 0;

        // Skin 0 is set to unlocked before the loop, so it is never added to the unlockable list.
        if(!PlayerPrefs.HasKey(skinUnlocked + 0.ToString()))//First skin is always unlocked
        {            
            PlayerPrefs.SetInt(skinUnlocked + 0.ToString(), 1);
        }       

        for (int i = 0; i < skins.Length; i ++)
        {                                                                              
            if(!PlayerPrefs.HasKey(skinUnlocked + i.ToString()))//Falsifies all skins that haven't been unlocked to 0
            {
                PlayerPrefs.SetInt(skinUnlocked + i.ToString(), 0);
                unlockableSkins.Add(skins[i]);//Add skins that aren't unlocked to list of unlockable skins
            }
            else if(PlayerPrefs.GetInt(skinUnlocked + i.ToString()) == 0)//This means that skin is not unlocked
            {                
                unlockableSkins.Add(skins[i]);//Add skins that aren't unlocked to list of unlockable skins
            }            
        }
    }

    public void InitialiseMenu()
    {        
        curSelection = curSkinID;
        UpdatePreview();
        canScroll = true;
        particles.Stop();
        playBtnRaycastTarget.raycastTarget = true;
    }

    public void InitialiseUnlockScreen()
    {
        unlockBtn.rectTransform.localPosition = Vector3.zero;
        unlockBtn.raycastTarget = true;

        sequenceBall.material = GetCurrentSkin();
    }

    /// <summary>
    /// Picks a random locked skin and removes it right away so it cannot be picked again; this
    /// needs at least one unlockable skin.
    /// </summary>
    public void UnlockRandomSkin()
    {
        unlockBtn.raycastTarget = false;
        coins.DecreaseCoins();
        int randomIndex = Random.Range(0, unlockableSkins.Count);
        Material newSkinMat = unlockableSkins[randomIndex];
        unlockableSkins.Remove(newSkinMat);
        StartCoroutine(UnlockSequence(newSkinMat));
    }

    IEnumerator UnlockSequence(Material newSkin)//Sequence to unlock a random skin at the start of the restart menu
    {
        yield return sequenceStart;
        unlockBtnAnim.Play();
        int count = 0;
        // Cycles 30 random skins at 0.1 s each, about 3 s, then shows the real one.
        while (count < 30)
        {            
            sequenceBall.material = skins[Random.Range(0, skins.Length)];
            source.pitch += 0.03f;
            source.PlayOneShot(skinSwap);
            count ++;
            yield return skinSwapSequence;
            if(count >= 30)
            {
                source.pitch = 1f;//Reset pitch back to normal
                source.PlayOneShot(reward);                
                sequenceBall.material = newSkin;
                randomParticles.StartCoroutine(randomParticles.SpawnEffects());
                camShake.StartFlash(250f);

                int newSkinID = NewSkinID(newSkin);
                // Saved as unlocked before SelectSkin, which only accepts skins flagged 1.
                PlayerPrefs.SetInt(skinUnlocked + newSkinID.ToString(), 1);// Sets the new skin to unlocked
                curSelection = newSkinID;                
                SelectSkin();//Makes the new skin be the current skin
                GooglePlayServices.instance.UnlockAchievement(newSkinID - 1);//Achievement ids for each skin are numbered from 0 but these in vectors are numbered from 1
            }
        }
        yield return sequenceEnd;        
        gameManager.StartCoroutine
                        (gameManager.GameTransition(MenuStates.States.RestartMenu));
    }

    /// <summary>
    /// Finds the index by reference; an unknown material yields 0.
    /// </summary>
    int NewSkinID(Material newMaterial)
    {
        int skinID = 0;
        for(int i = 0; i < skins.Length; i ++)
        {
            if(newMaterial == skins[i])
            {
                skinID = i;
                break;
            }
        }

        return skinID;
    }

    //Updates preview ball if the current skin is still locked
    void UpdatePreview()
    {       
        // Only 0 and 1 are handled; any other stored value leaves the previous preview in place
        // but still updates the name.
        if(PlayerPrefs.GetInt(skinUnlocked + curSelection.ToString()) == 0)
        {           
            previewBall.material = lockMat;
            playBtnRaycastTarget.raycastTarget = false;
            playBtn.color = lockedColour;
            unlockTextAnim.SetBool("isShown", true);//Shows unlock badge
        }
        else if(PlayerPrefs.GetInt(skinUnlocked + curSelection.ToString()) == 1)
        {
            previewBall.material = skins[curSelection];
            playBtnRaycastTarget.raycastTarget = true;
            playBtn.color = Color.white;
            unlockTextAnim.SetBool("isShown", false);//Hides unlock badge
        }
        nameText.text = names[curSelection];
    }

    void SelectSkin()//Selects a skin to be used on the game scene
    {
        if(PlayerPrefs.GetInt(skinUnlocked + curSelection.ToString()) == 1)//Make sure that the skin is unlocked
        {
            curSkinID = curSelection;
            PlayerPrefs.SetInt(curSkin, curSkinID);
        }        
    }

    #region Button Functions

    /// <summary>
    /// Wraps around: moving left from index 0 goes to the last skin.
    /// </summary>
    public void Scrolleft()
    {
        if(canScroll)//Changing of skins is based on animations so we need animations not to overlap
        {
            if(curSelection != 0)
            {
                curSelection--;
            }
            else
            {
                curSelection = skins.Length - 1;
            }           
            StartCoroutine(PreviewBallChange(-1));//-1 is for left
        }
    }

    public void ScrollRight()
    {
        if(canScroll)//Changing of skins is based on animations so we need animations not to overlap
        {
            if (curSelection != skins.Length - 1)
            {
                curSelection++;
            }
            else
            {
                curSelection = 0;
            }
            StartCoroutine(PreviewBallChange(1));//1 is for right
        }       
    }

    /// <summary>
    /// SelectSkin runs before the preview updates, so a locked skin is viewed but not made current.
    /// </summary>
    IEnumerator PreviewBallChange(int direction)//-1 is for left, 1 is for right
    {        
        canScroll = false;//Can't press button to change skins while current change skin anim is playing        
        SelectSkin();
        particles.Play();        
        
        switch(direction)
        {
            case -1:
                previewBallAnim.Play(ballOutLeft);
                break;
            case 1:
                previewBallAnim.Play(ballOutRight);
                break;
        }
        // 0.4 s must cover the out animation; if it is shorter, the material changes while the
        // ball is still visible.
        yield return ballChange;//Need to wait for anim to finish playing
        
        source.PlayOneShot(whoosh);
        UpdatePreview();        
        
        switch(direction)
        {
            case -1:
                previewBallAnim.Play(ballInLeft);
                break;
            case 1:
                previewBallAnim.Play(ballInRight);
                break;
        }                
        
        // Scrolling is re-enabled right after the in animation starts.
        canScroll = true;
        particles.Stop();        
    }

    public void OnPlayBtnClick()
    {                
        gameManager.StartCoroutine
                        (gameManager.GameTransition(MenuStates.States.Game));                
    }

    #endregion
}
