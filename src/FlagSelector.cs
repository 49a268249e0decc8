/*
 * Runs a flag picker in which the player and the opponent each cycle through flag indices 0 to 9
 * with up and down buttons. Each button is a FlagSelector whose BtnType says which side and
 * direction it drives. A mouse release calls action_up, which moves the shared static index while
 * skipping the other side's index, saves it to PlayerPrefs and starts an out animation. Update
 * then polls the animations each frame: when the out clip ends it swaps the texture and plays the
 * in clip, and when that ends the side returns to Default, the only state in which action_up
 * accepts a press.
 */
using System;
using UnityEngine;
[Serializable]
public class FlagSelector : MonoBehaviour
{
    /// <summary>
    /// Chooses which case of action_up this instance runs; the constructor defaults it to p_up.
    /// </summary>
    public click_statess BtnType;
    public GUITexture pup_guitexture;
    public GUITexture pdown_guitexture;
    public GUITexture playerflages_guitexture;
    public GUITexture oppontflages_guitexture;
    public Texture2D[] flages_texture2d;
    public AudioClip click_BtnSound;
    public AudioClip swipeSound;
    public GameObject loading;
    public GameObject gameobject;
    /// <summary>
    /// Static, so every button instance reads and writes the same player index; Start reloads it
    /// from "playerteam".
    /// </summary>
    [NonSerialized]
    public static int p_flage_no;
    /// <summary>
    /// Shared opponent index in the same way, loaded from and saved to "oppentsteam".
    /// </summary>
    [NonSerialized]
    public static int op_flage_no;
    /// <summary>
    /// Per-instance animation state: only the pressed button's instance leaves Default, so Update
    /// on the other instances leaves their sides idle.
    /// </summary>
    public click_statess_player state_player;
    public click_statess_oppont state_oppont;
    public FlagSelector()
    {
        BtnType = click_statess.p_up;
        state_player = click_statess_player.Default;
        state_oppont = click_statess_oppont.Default;
    }

    public void btn_sound()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so clicks stay silent until "sound" has
        // been set to 1.
        if (PlayerPrefs.GetInt("sound") == 1)
            audio.PlayOneShot(click_BtnSound);
    }

    public void swipe_sound()
    {
        // Called from Start, so the swipe plays once per p_up button when the scene loads and
        // never from the other button types.
        if ((BtnType == click_statess.p_up) && (PlayerPrefs.GetInt("sound") == 1))
            audio.PlayOneShot(swipeSound);
    }

    public void Start()
    {
        swipe_sound();
        // Both stored indices index flages_texture2d directly, so they must lie within the array
        // or the lookups throw.
        p_flage_no = 0;
        p_flage_no = PlayerPrefs.GetInt("playerteam");
        op_flage_no = PlayerPrefs.GetInt("oppentsteam");
        playerflages_guitexture.texture = flages_texture2d[p_flage_no];
        oppontflages_guitexture.texture = flages_texture2d[op_flage_no];
    }

    public void Update()
    {
        switch (state_player)
        {
            case click_statess_player.Default:
                break;
            // Waits for player_out to finish before swapping the texture, so the new flag shows
            // only as player_in begins and the state moves to down.
            case click_statess_player.up:
            {
                if (!GameObject.Find("selectionmenu/player").animation.IsPlaying("player_out"))
                {
                    playerflages_guitexture.texture = flages_texture2d[p_flage_no];
                    GameObject.Find("selectionmenu/player").animation.Play("player_in");
                    state_player = click_statess_player.down;
                }
                break;
            }

            // Once player_in ends the side is idle again and action_up will accept the next press.
            case click_statess_player.down:
            {
                if (!GameObject.Find("selectionmenu/player").animation.IsPlaying("player_in"))
                    state_player = click_statess_player.Default;
                break;
            }

            // Same two-step sequence for the down button, using the downward out and in clips.
            case click_statess_player.up_d:
            {
                if (!GameObject.Find("selectionmenu/player").animation.IsPlaying("player_outdown"))
                {
                    playerflages_guitexture.texture = flages_texture2d[p_flage_no];
                    GameObject.Find("selectionmenu/player").animation.Play("player_indown");
                    state_player = click_statess_player.down_d;
                }
                break;
            }

            case click_statess_player.down_d:
            {
                if (!GameObject.Find("selectionmenu/player").animation.IsPlaying("player_indown"))
                    state_player = click_statess_player.Default;
                break;
            }
        }
        switch (state_oppont)
        {
            case click_statess_oppont.Default:
                return;
            // The opponent side mirrors the player sequence with the opponent clips and
            // op_flage_no.
            case click_statess_oppont.up:
            {
                if (!GameObject.Find("selectionmenu/opponent").animation.IsPlaying("opponent_out"))
                {
                    oppontflages_guitexture.texture = flages_texture2d[op_flage_no];
                    GameObject.Find("selectionmenu/opponent").animation.Play("opponent_in");
                    state_oppont = click_statess_oppont.down;
                }
                break;
            }

            case click_statess_oppont.down:
            {
                if (!GameObject.Find("selectionmenu/opponent").animation.IsPlaying
                        ("opponent_in"))
                    state_oppont = click_statess_oppont.Default;
                break;
            }

            case click_statess_oppont.up_d:
            {
                if (!GameObject.Find("selectionmenu/opponent").animation.IsPlaying
                        ("opponent_outdown"))
                {
                    oppontflages_guitexture.texture = flages_texture2d[op_flage_no];
                    GameObject.Find("selectionmenu/opponent").animation.Play("opponent_indown");
                    state_oppont = click_statess_oppont.down_d;
                }
                break;
            }

            case click_statess_oppont.down_d:
            {
                if (!GameObject.Find("selectionmenu/opponent").animation.IsPlaying
                        ("opponent_indown"))
                    state_oppont = click_statess_oppont.Default;
                break;
            }
        }
    }

    public void OnMouseEnter()
    {
        btn_sound();
    }

    public void OnMouseExit()
    {
    }

    public void OnMouseUp()
    {
        action_up();
    }

    public void action_up()
    {
        // Every case first checks that its side is in Default, so presses made while that side is
        // animating are ignored.
        switch (BtnType)
        {
            case click_statess.p_up:
            {
                Debug.Log("up");
                if (state_player == click_statess_player.Default)
                {
                    // Up step: advance by one, or by two when the next index is the opponent's;
                    // past the end it wraps to 0, or to 1 when the opponent holds 0. Example: p 3,
                    // op 4 gives 5; p 9, op 0 gives 1; p 8, op 9 gives 0.
                    if (op_flage_no != p_flage_no + 1)
                    {
                        if (p_flage_no < 9)
                            p_flage_no++;
                        else if (op_flage_no == 0)
                            p_flage_no = 1;
                        else
                            p_flage_no = 0;
                    }
                    else
                    {
                        if (p_flage_no < 8)
                            p_flage_no = p_flage_no + 2;
                        else if (op_flage_no == 0)
                            p_flage_no = 1;
                        else
                            p_flage_no = 0;
                    }
                    // The new index is saved straight away, before the animation has shown it.
                    state_player = click_statess_player.up;
                    PlayerPrefs.SetInt("playerteam", p_flage_no);
                    // Asks the scene object named flag to run resetflage through SendMessage.
                    GameObject.Find("flag").SendMessage("resetflage");
                    GameObject.Find("selectionmenu/player").animation.Play("player_out");
                    Debug.Log(" = " + p_flage_no);
                }
                break;
            }

            case click_statess.p_down:
            {
                if (state_player == click_statess_player.Default)
                {
                    // Down step mirrors up: back by one, or by two when the previous index is the
                    // opponent's; below 0 it wraps to 9, or to 8 when the opponent holds 9.
                    // Example: p 5, op 4 gives 3; p 0, op 9 gives 8; p 1, op 0 gives 9.
                    if (op_flage_no != p_flage_no - 1)
                    {
                        if (p_flage_no > 0)
                            p_flage_no--;
                        else if (op_flage_no == 9)
                            p_flage_no = 8;
                        else
                            p_flage_no = 9;
                    }
                    else
                    {
                        if (p_flage_no > 1)
                            p_flage_no = p_flage_no - 2;
                        else if (op_flage_no == 9)
                            p_flage_no = 8;
                        else
                            p_flage_no = 9;
                    }
                    state_player = click_statess_player.up_d;
                    PlayerPrefs.SetInt("playerteam", p_flage_no);
                    GameObject.Find("flag").SendMessage("resetflage");
                    GameObject.Find("selectionmenu/player").animation.Play("player_outdown");
                    Debug.Log(" = " + p_flage_no);
                }
                break;
            }

            case click_statess.op_up:
            {
                Debug.Log("up");
                if (state_oppont == click_statess_oppont.Default)
                {
                    // Opponent up uses the same rule with the roles swapped, skipping the player's
                    // index.
                    if (p_flage_no != op_flage_no + 1)
                    {
                        if (op_flage_no < 9)
                            op_flage_no++;
                        else if (p_flage_no == 0)
                            op_flage_no = 1;
                        else
                            op_flage_no = 0;
                    }
                    else
                    {
                        if (op_flage_no < 8)
                            op_flage_no = op_flage_no + 2;
                        else if (p_flage_no == 0)
                            op_flage_no = 1;
                        else
                            op_flage_no = 0;
                    }
                    state_oppont = click_statess_oppont.up;
                    PlayerPrefs.SetInt("oppentsteam", op_flage_no);
                    GameObject.Find("selectionmenu/opponent").animation.Play("opponent_out");
                }
                break;
            }

            case click_statess.op_down:
            {
                if (state_oppont == click_statess_oppont.Default)
                {
                    // Opponent down likewise skips the player's index and wraps from 0 to 9, or to
                    // 8 when the player holds 9.
                    if (p_flage_no != op_flage_no - 1)
                    {
                        if (op_flage_no > 0)
                            op_flage_no--;
                        else if (p_flage_no == 9)
                            op_flage_no = 8;
                        else
                            op_flage_no = 9;
                    }
                    else
                    {
                        if (op_flage_no > 1)
                            op_flage_no = op_flage_no - 2;
                        else if (p_flage_no == 9)
                            op_flage_no = 8;
                        else
                            op_flage_no = 9;
                    }
                    // up_d selects the downward clips in Update's opponent switch.
                    state_oppont = click_statess_oppont.up_d;
                    PlayerPrefs.SetInt("oppentsteam", op_flage_no);
                    GameObject.Find("flag").SendMessage("resetflage");
                    GameObject.Find("selectionmenu/opponent").animation.Play("opponent_outdown");
                }
                break;
            }
        }
    }

    /// <summary>
    /// Returns true only on the iPhone or Android player platforms; the editor and desktop builds
    /// give false.
    /// </summary>
    public bool IsMobile()
    {
        bool is_Mobile = false;

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            is_Mobile = true;
        }

        if (!is_Mobile)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                is_Mobile = true;
            }
        }

        return is_Mobile;

    }
}
