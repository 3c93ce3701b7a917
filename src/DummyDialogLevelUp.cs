/*
 * Shows a temporary level-up popup with the new level and chip reward, then destroys it after five
 * seconds. The share button is hidden by scaling it to zero, unless the level-up is the local
 * player's own and their account type is Facebook. In that case, the button posts a share whose
 * level and picture are taken from the level text already shown.
 */
using fenrarix.dummy.card;
using fenrarix.dummy.util;
using ZalsaVia.Button;
using System.Collections;
using UnityEngine;

public class DummyDialogLevelUp : MonoBehaviour {
    public tk2dTextMesh m_textRewardChip;
    public tk2dTextMesh m_textLevel;
    public FENRARIXButton m_buttonShare;

    /// <summary>
    /// A coroutine that must be started with StartCoroutine; the Destroy runs only after the
    /// five-second wait.
    /// </summary>
    public IEnumerator show(int level, int rewardChip, bool isMe)
    {
        m_textLevel.text = level.ToString();
        m_textRewardChip.text = rewardChip.ToString();

        if (isMe)
        {
            if (FENRARIXGameAccountController.Instance.userGameAccountTypeID != GameAccountTypeID.Facebook)
            {
                m_buttonShare.gameObject.transform.localScale = new Vector3(0, 0, 0);
            }
            else
            {

                // Only a Facebook account on the local player's own level-up gets a working share
                // button.
                m_buttonShare.AddEventListener(this, "shareFacebook");
            }
        }
        else
        {
            m_buttonShare.gameObject.transform.localScale = new Vector3(0, 0, 0);
        }

        yield return new WaitForSeconds(5.0f);
        Destroy(gameObject);
    }


    private void shareFacebook(FENRARIXButton button)
    {
        Debug.Log("-------------- share Level");

        // prepare params for fb
        string shareName = "ดัมมี่เลเวลอัพ!";
        string shareCaption = string.Empty + FENRARIXFacebookController.GetInstance().userName + " ได้มาถึงเลเวล " + m_textLevel.text + " ในเกมดัมมี่แล้ว ขอแสดงความยินดีกับ " + FENRARIXFacebookController.GetInstance().userName + " ในความก้าวหน้าครั้งนี้";
        string shareDescription = "คลิกที่ลิงก์ด้านล่างเพื่อ 'เปิดหีบสมบัติ' ลุ้นรางวัลสูงสุดถึง 2 ล้านชิป";
        string key = DummyHelper.genShareTrackingGenerateKey();
        string shareURLlink = Game.FACEBOOK_APP_URL + "index.php?claimshare=true&ShareGenerateKey=" + key;
        // The level is parsed back from the label, so m_textLevel must hold the plain number that
        // show wrote.
        string sharePictureURL = getShareLvPictureFileName(int.Parse(m_textLevel.text));
        string shareActionLink = "เปิดหีบสมบัติ";

        // prepare params and make tracking
        DummyFacebookController dummyFacebookController = new DummyFacebookController();
        dummyFacebookController.shareGenKey = key;
        dummyFacebookController.shareID = 1;
        dummyFacebookController.shareFBUID = FENRARIXFacebookController.GetInstance().userUID;
        
        dummyFacebookController.dummyShareWithParameter(shareName, shareCaption, shareDescription, shareURLlink, sharePictureURL, shareActionLink, null);
        
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds the level-up picture path, padding the level to two digits: level 7 gives
    /// wallpost_lv07.png and level 23 gives wallpost_lv23.png.
    /// </summary>
    private static string getShareLvPictureFileName(int lv)
    {
        string shareLvPictureURL = Game.SERVER_URL + "pic/wallpost/levelup/";
        string lvFileName;
        if (lv < 10)
        {
            lvFileName = "0" + lv;
        }
        else
        {
            lvFileName = string.Empty + lv;
        }

        shareLvPictureURL += "wallpost_lv" + lvFileName + ".png";

        return shareLvPictureURL;
    }
}
