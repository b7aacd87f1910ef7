/*
 * Opens a PlayPopup the same way as PopupOpener and then passes it the stored star count.
 */
using UnityEngine;

public class PlayPopupOpener : PopupOpener
{
    /// <summary>
    /// Defaults to 0 unless set in the Inspector or by other code before OpenPopup.
    /// </summary>
    public int starsObtained = 0;

    public override void OpenPopup()
    {
        GameObject panel = Instantiate(popupPrefab);
        panel.SetActive(true);
        panel.transform.localScale = Vector3.zero;
        panel.transform.SetParent(m_canvas.transform, false);
        PlayPopup popup = panel.GetComponent<PlayPopup>();
        popup.Open();
        popup.SetAchievedStars(starsObtained);
    }
}
