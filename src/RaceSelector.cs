/*
 * On each enable, shows the lock overlay for every race whose Unlocked flag is 0. That is also
 * what GetInt returns for a key never set, so races start locked, and any nonzero value counts as
 * unlocked.
 */
using UnityEngine;

public class RaceSelector : MonoBehaviour
{

    public GameObject marshLock;
    public GameObject giantsLock;
    public GameObject magmaLock;
    public GameObject undeadLock;
    public GameObject mechLock;

    void OnEnable()
    {
        int marshUnlocked = PlayerPrefs.GetInt("MarshUnlocked");
        marshLock.SetActive(marshUnlocked == 0);

        int giantsUnlocked = PlayerPrefs.GetInt("GiantsUnlocked");
        giantsLock.SetActive(giantsUnlocked == 0);

        int magmaUnlocked = PlayerPrefs.GetInt("MagmaUnlocked");
        magmaLock.SetActive(magmaUnlocked == 0);

        int undeadUnlocked = PlayerPrefs.GetInt("UndeadUnlocked");
        undeadLock.SetActive(undeadUnlocked == 0);

        int mechUnlocked = PlayerPrefs.GetInt("MechUnlocked");
        mechLock.SetActive(mechUnlocked == 0);
    }
}
