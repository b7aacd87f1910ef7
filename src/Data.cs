/*
 * Holds a player's talent choices as fifteen bool lists: five groups (Marsh, Giants, Magma,
 * Undead, Mech), each with Attack, Survival and Fortification lists padded to at least 18 entries.
 * It also holds an id and win/loss counters. FromServer unpacks the bitmask fields of a
 * UserDataStruct into the lists and clears every talent of a group whose unlocked flag is false;
 * the one-argument overload also copies profile values into PlayerPrefs and Currency. ToServer
 * packs the lists back into masks and takes the remaining fields from PlayerPrefs.
 * CreateAI_Talents spreads a random point count over one group's three trees, and the Count,
 * MaxLevel and GetBestRace methods summarise the totals. The bonus getters each add fixed amounts
 * for set entries at fixed indices 0 to 17, so the padding done by EnsureData and the Set...Array
 * methods must come before any of them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The fields are public and serializable, so a list can be reassigned after construction with any
/// length, or set to null. The Set...Array methods bring each list back to at least 18 entries
/// before fixed-index reads.
/// </summary>
[System.Serializable]
public class Data
{
    /// <summary>
    /// Assigned only by the one-argument FromServer; ToServer never writes it into the record it
    /// builds.
    /// </summary>
    public int id;
    /// <summary>
    /// Ranked tallies for each group, filled by the one-argument FromServer. ToServer sends none of
    /// them, and nothing here stores them in PlayerPrefs, so they live only in this object.
    /// </summary>
    public int MarshWins, MarshLosses, GiantsWins, GiantsLosses, MagmaWins, MagmaLosses, UndeadWins, UndeadLosses, MechWins, MechLosses;
    /// <summary>
    /// Copied from skilled_wins and skilled_losses by the one-argument FromServer only; like the
    /// ranked tallies, ToServer does not send them.
    /// </summary>
    public int skilledWins, skilledLosses;

    /// <summary>
    /// Entry i of each list maps to bit i of the matching server mask, for example
    /// GiantsAttackTalents[i] to giants_attack bit i. The bonus getters below read these lists at
    /// fixed indices 0 to 17.
    /// </summary>
    [SerializeField] public List<bool> GiantsAttackTalents, GiantsSurvivalTalents, GiantsFortificationTalents;
    [SerializeField] public List<bool> MarshAttackTalents, MarshSurvivalTalents, MarshFortificationTalents;
    [SerializeField] public List<bool> MagmaAttackTalents, MagmaSurvivalTalents, MagmaFortificationTalents;
    [SerializeField] public List<bool> UndeadAttackTalents, UndeadSurvivalTalents, UndeadFortificationTalents;
    [SerializeField] public List<bool> MechAttackTalents, MechSurvivalTalents, MechFortificationTalents;

    public Data()
    {
        // Padding every list to 18 false entries lets a fresh instance be read at any index 0 to
        // 17, or packed by ToServer, without a null list.
        SetMagmaArray();
        SetGiantsArray();
        SetMarshArray();
        SetMechArray();
        SetUndeadArray();
    }

    /// <summary>
    /// Fills a RankedPlayer's name, rank points and upgrades, and this object's talent lists, from
    /// a server record. Unlike the one-argument overload, it does not write PlayerPrefs, Currency,
    /// id or any win/loss counter.
    /// </summary>
    public void FromServer(UserDataStruct data, MainMenu.RankedPlayer rp)
    {
        // The loops below run to Count: a short list would leave high bits unread, and a null list
        // would throw on Count. Padding first makes all 18 bits of each mask land in the lists.
        EnsureData();

        rp.PlayerName = data.name;
        rp.RankPoints = data.rank_points;
        rp.extraLives = data.lives_upgrade;
        rp.extraGold = data.gold_upgrade;


        // Bit i of the mask decides entry i, and a locked group clears every entry whatever its
        // mask holds. Example: marsh_attack = 5 (binary 101) with marsh_unlocked true sets indices
        // 0 and 2 and clears 1 to 17; with marsh_unlocked false all 18 are false. Bits at or above
        // Count are never read.
        for (int i = 0; i < MarshAttackTalents.Count; i++)
        {
            MarshAttackTalents[i] = ((data.marsh_attack & (1 << i)) > 0 && data.marsh_unlocked);
        }

        for (int i = 0; i < MarshSurvivalTalents.Count; i++)
        {
            MarshSurvivalTalents[i] = ((data.marsh_survival & (1 << i)) > 0 && data.marsh_unlocked);
        }

        for (int i = 0; i < MarshFortificationTalents.Count; i++)
        {
            MarshFortificationTalents[i] = ((data.marsh_fort & (1 << i)) > 0 && data.marsh_unlocked);
        }

        // Same decoding for the Giants masks, gated by giants_unlocked; every entry is
        // overwritten, so earlier values do not survive.
        for (int i = 0; i < GiantsAttackTalents.Count; i++)
        {
            GiantsAttackTalents[i] = ((data.giants_attack & (1 << i)) > 0 && data.giants_unlocked);
        }
        for (int i = 0; i < GiantsSurvivalTalents.Count; i++)
        {
            GiantsSurvivalTalents[i] = ((data.giants_survival & (1 << i)) > 0 && data.giants_unlocked);
        }
        for (int i = 0; i < GiantsFortificationTalents.Count; i++)
        {
            GiantsFortificationTalents[i] = ((data.giants_fort & (1 << i)) > 0 && data.giants_unlocked);
        }

        // Same decoding for the Magma masks, gated by magma_unlocked.
        for (int i = 0; i < MagmaAttackTalents.Count; i++)
        {
            MagmaAttackTalents[i] = ((data.magma_attack & (1 << i)) > 0 && data.magma_unlocked);
        }
        for (int i = 0; i < MagmaSurvivalTalents.Count; i++)
        {
            MagmaSurvivalTalents[i] = ((data.magma_survival & (1 << i)) > 0 && data.magma_unlocked);
        }
        for (int i = 0; i < MagmaFortificationTalents.Count; i++)
        {
            MagmaFortificationTalents[i] = ((data.magma_fort & (1 << i)) > 0 && data.magma_unlocked);
        }

        // Same decoding for the Undead masks, gated by undead_unlocked.
        for (int i = 0; i < UndeadAttackTalents.Count; i++)
        {
            UndeadAttackTalents[i] = ((data.undead_attack & (1 << i)) > 0 && data.undead_unlocked);
        }
        for (int i = 0; i < UndeadSurvivalTalents.Count; i++)
        {
            UndeadSurvivalTalents[i] = ((data.undead_survival & (1 << i)) > 0 && data.undead_unlocked);
        }
        for (int i = 0; i < UndeadFortificationTalents.Count; i++)
        {
            UndeadFortificationTalents[i] = ((data.undead_fort & (1 << i)) > 0 && data.undead_unlocked);
        }

        // Same decoding for the Mech masks, gated by mech_unlocked.
        for (int i = 0; i < MechAttackTalents.Count; i++)
        {
            MechAttackTalents[i] = ((data.mech_attack & (1 << i)) > 0 && data.mech_unlocked);
        }
        for (int i = 0; i < MechSurvivalTalents.Count; i++)
        {
            MechSurvivalTalents[i] = ((data.mech_survival & (1 << i)) > 0 && data.mech_unlocked);
        }
        for (int i = 0; i < MechFortificationTalents.Count; i++)
        {
            MechFortificationTalents[i] = ((data.mech_fort & (1 << i)) > 0 && data.mech_unlocked);
        }
    }
    /// <summary>
    /// Loads the local player's own record. It decodes the talent masks the same way as the
    /// two-argument overload. It also stores the unlock flags, name, rank points, upgrades, gold
    /// and gems in PlayerPrefs for ToServer to read back, and copies the currency and win/loss
    /// values into fields.
    /// </summary>
    public void FromServer(UserDataStruct data)
    {       
        // Padding comes first for the same reason as in the other overload: the loops stop at
        // Count, and a null list would throw.
        EnsureData();

        // Only this overload sets id; the two-argument overload leaves it as it was.
        id = data.id;
        // Unlock flags are stored as 1 or 0. ToServer reads them back with == 1, so any other
        // stored value counts as locked.
        PlayerPrefs.SetInt("MarshUnlocked", data.marsh_unlocked ? 1: 0);
        // Every entry is overwritten from the mask, so talents set earlier, for example by
        // CreateAI_Talents, are lost after this call.
        for (int i = 0; i < MarshAttackTalents.Count; i++)
        {
            MarshAttackTalents[i] = ((data.marsh_attack & (1 << i)) > 0 && data.marsh_unlocked);
        }

        for (int i = 0; i < MarshSurvivalTalents.Count; i++)
        {
            MarshSurvivalTalents[i] = ((data.marsh_survival & (1 << i)) > 0 && data.marsh_unlocked);
        }

        for (int i = 0; i < MarshFortificationTalents.Count; i++)
        {
            MarshFortificationTalents[i] = ((data.marsh_fort & (1 << i)) > 0 && data.marsh_unlocked);
        }

        // Giants flag stored under its own key before its three lists are decoded; the order
        // against the loops does not matter, since neither reads the other.
        PlayerPrefs.SetInt("GiantsUnlocked", data.giants_unlocked ? 1 : 0);
        for (int i = 0; i < GiantsAttackTalents.Count; i++)
        {
            GiantsAttackTalents[i] = ((data.giants_attack & (1 << i)) > 0 && data.giants_unlocked);
        }
        for (int i = 0; i < GiantsSurvivalTalents.Count; i++)
        {
            GiantsSurvivalTalents[i] = ((data.giants_survival & (1 << i)) > 0 && data.giants_unlocked);
        }
        for (int i = 0; i < GiantsFortificationTalents.Count; i++)
        {
            GiantsFortificationTalents[i] = ((data.giants_fort & (1 << i)) > 0 && data.giants_unlocked);
        }

        // Magma flag and lists, handled the same way as Marsh and Giants.
        PlayerPrefs.SetInt("MagmaUnlocked", data.magma_unlocked ? 1 : 0);
        for (int i = 0; i < MagmaAttackTalents.Count; i++)
        {
            MagmaAttackTalents[i] = ((data.magma_attack & (1 << i)) > 0 && data.magma_unlocked);
        }
        for (int i = 0; i < MagmaSurvivalTalents.Count; i++)
        {
            MagmaSurvivalTalents[i] = ((data.magma_survival & (1 << i)) > 0 && data.magma_unlocked);
        }
        for (int i = 0; i < MagmaFortificationTalents.Count; i++)
        {
            MagmaFortificationTalents[i] = ((data.magma_fort & (1 << i)) > 0 && data.magma_unlocked);
        }

        // Undead flag and lists, handled the same way.
        PlayerPrefs.SetInt("UndeadUnlocked", data.undead_unlocked ? 1 : 0);
        for (int i = 0; i < UndeadAttackTalents.Count; i++)
        {
            UndeadAttackTalents[i] = ((data.undead_attack & (1 << i)) > 0 && data.undead_unlocked);
        }
        for (int i = 0; i < UndeadSurvivalTalents.Count; i++)
        {
            UndeadSurvivalTalents[i] = ((data.undead_survival & (1 << i)) > 0 && data.undead_unlocked);
        }
        for (int i = 0; i < UndeadFortificationTalents.Count; i++)
        {
            UndeadFortificationTalents[i] = ((data.undead_fort & (1 << i)) > 0 && data.undead_unlocked);
        }

        // Mech flag and lists, handled the same way.
        PlayerPrefs.SetInt("MechUnlocked", data.mech_unlocked ? 1 : 0);
        for (int i = 0; i < MechAttackTalents.Count; i++)
        {
            MechAttackTalents[i] = ((data.mech_attack & (1 << i)) > 0 && data.mech_unlocked);
        }
        for (int i = 0; i < MechSurvivalTalents.Count; i++)
        {
            MechSurvivalTalents[i] = ((data.mech_survival & (1 << i)) > 0 && data.mech_unlocked);
        }
        for (int i = 0; i < MechFortificationTalents.Count; i++)
        {
            MechFortificationTalents[i] = ((data.mech_fort & (1 << i)) > 0 && data.mech_unlocked);
        }

        // RankPoints, PlayerName, ExtraGold, ExtraLives, Gold and Gems are the same keys ToServer
        // reads. A later ToServer therefore sends these values back unless the keys change in
        // between.
        PlayerPrefs.SetInt("RankPoints", data.rank_points);

        Debug.Log("Setting Rank Points: " + data.rank_points) ;
       
        PlayerPrefs.SetString("PlayerName", data.name);
        PlayerPrefs.SetInt("ExtraGold", data.gold_upgrade);
        PlayerPrefs.SetInt("ExtraLives", data.lives_upgrade);
        PlayerPrefs.SetInt("Gold", data.gold);
        PlayerPrefs.SetInt("Gems", data.gems);

        // The skilled counters are copied only into fields, not PlayerPrefs.
        skilledLosses = data.skilled_losses;
        skilledWins = data.skilled_wins;
        // The static totals are assigned before the ChangeGems(0) and ChangeGold(0) calls, so
        // those calls run with the server values already in place. Currency.instance must be
        // non-null when this overload runs.
        Currency.gold = data.gold;
        Currency.gems = data.gems;
        Currency.instance.ChangeGems(0);
        Currency.instance.ChangeGold(0);

        // Ranked counters are held only in these fields; none is written to PlayerPrefs or
        // included by ToServer.
        MarshWins = data.marsh_ranked_wins;
        MarshLosses = data.marsh_ranked_losses;
        MagmaWins = data.magma_ranked_wins;
        MagmaLosses = data.magma_ranked_losses;
        UndeadWins = data.undead_ranked_wins;
        UndeadLosses = data.undead_ranked_losses;
        GiantsWins = data.giants_ranked_wins;
        GiantsLosses= data.giants_ranked_losses;
        MechWins = data.mech_ranked_wins;
        MechLosses = data.mech_ranked_losses;
    }
    /// <summary>
    /// Builds the upload record from PlayerPrefs for profile values and from the lists for talents.
    /// id, the skilled counters and the ranked counters are not assigned, so they keep whatever the
    /// new record starts with. It reads the lists without padding, so it relies on them being
    /// non-null, as the constructor leaves them.
    /// </summary>
    public UserDataStruct ToServer()
    {
        var ret = new UserDataStruct();

        ret.name = PlayerPrefs.GetString("PlayerName");
        ret.email = PlayerPrefs.GetString("PlayerEmail");
        // PlayerDigest is kept as Base64 text and decoded to bytes here. Text that is not valid
        // Base64 makes Convert.FromBase64String throw a FormatException, which ends the whole
        // call.
        ret.apsskwdigest9572 = System.Convert.FromBase64String(PlayerPrefs.GetString("PlayerDigest"));
        ret.gold = PlayerPrefs.GetInt("Gold");
        ret.gems = PlayerPrefs.GetInt("Gems");
        ret.gold_upgrade = PlayerPrefs.GetInt("ExtraGold");
        ret.lives_upgrade = PlayerPrefs.GetInt("ExtraLives");
        ret.rank_points= PlayerPrefs.GetInt("RankPoints");

        // The unlock flag is sent as stored. Unlike FromServer, it does not mask the talent bits,
        // so set entries are packed even for a locked group.
        ret.marsh_unlocked = PlayerPrefs.GetInt("MarshUnlocked") == 1;
       
        // Each true entry ORs bit i into the mask, which relies on the field starting at zero in
        // the new record. Example: entries 0, 1 and 4 true give 1 + 2 + 16 = 19. With 18 entries
        // the top bit is 1 << 17 = 131072. The three loops write separate fields, so their order
        // does not matter.
        for (int i = 0; i < MarshAttackTalents.Count; i++)
        {
            ret.marsh_attack |= ((MarshAttackTalents[i]   ? 1 : 0) << i);
        }
        for (int i = 0; i < MarshFortificationTalents.Count; i++)
        {
            ret.marsh_fort |= ((MarshFortificationTalents[i] ? 1 : 0) << i);
        }
        for (int i = 0; i < MarshSurvivalTalents.Count; i++)
        {
            ret.marsh_survival |= ((MarshSurvivalTalents[i] ? 1 : 0) << i);
        }

        // Magma packing; the mask layout matches what FromServer decodes, so a round trip keeps
        // bits 0 to 17 for an unlocked group.
        ret.magma_unlocked = PlayerPrefs.GetInt("MagmaUnlocked") == 1;
        for (int i = 0; i < MagmaAttackTalents.Count; i++)
        {                        
            ret.magma_attack |= ((MagmaAttackTalents[i] ? 1 : 0) << i);
        }
        for (int i = 0; i < MagmaFortificationTalents.Count; i++)
        {
            ret.magma_fort |= ((MagmaFortificationTalents[i] ? 1 : 0) << i);
        }
        for (int i = 0; i < MagmaSurvivalTalents.Count; i++)
        {
            ret.magma_survival |= ((MagmaSurvivalTalents[i] ? 1 : 0) << i);
        }

        // Undead packing, same bit layout.
        ret.undead_unlocked = PlayerPrefs.GetInt("UndeadUnlocked") == 1;
        for (int i = 0; i < UndeadAttackTalents.Count; i++)
        {
            ret.undead_attack |= ((UndeadAttackTalents[i] ? 1 : 0) << i);
        }
        for (int i = 0; i < UndeadFortificationTalents.Count; i++)
        {
            ret.undead_fort |= ((UndeadFortificationTalents[i] ? 1 : 0) << i);
        }
        for (int i = 0; i < UndeadSurvivalTalents.Count; i++)
        {
            ret.undead_survival |= ((UndeadSurvivalTalents[i] ? 1 : 0) << i);
        }

        // Mech packing, same bit layout.
        ret.mech_unlocked = PlayerPrefs.GetInt("MechUnlocked") == 1;
        for (int i = 0; i < MechAttackTalents.Count; i++)
        {
            ret.mech_attack |= ((MechAttackTalents[i] ? 1 : 0) << i);
        }
        for (int i = 0; i < MechFortificationTalents.Count; i++)
        {
            ret.mech_fort |= ((MechFortificationTalents[i] ? 1 : 0) << i);
        }
        for (int i = 0; i < MechSurvivalTalents.Count; i++)
        {
            ret.mech_survival |= ((MechSurvivalTalents[i] ? 1 : 0) << i);
        }

        // Giants packing comes last here and first in FromServer; since each mask is its own
        // field, the order has no effect.
        ret.giants_unlocked = PlayerPrefs.GetInt("GiantsUnlocked") == 1;
        for (int i = 0; i < GiantsAttackTalents.Count; i++)
        {
            ret.giants_attack |= ((GiantsAttackTalents[i] ? 1 : 0) << i);
        }
        for (int i = 0; i < GiantsFortificationTalents.Count; i++)
        {
            ret.giants_fort |= ((GiantsFortificationTalents[i] ? 1 : 0) << i);
        }
        for (int i = 0; i < GiantsSurvivalTalents.Count; i++)
        {
            ret.giants_survival |= ((GiantsSurvivalTalents[i] ? 1 : 0) << i);
        }

        return ret;
    }

    /// <summary>
    /// Pads all fifteen lists to at least 18 entries, creating any null list, while keeping
    /// existing values and any extra entries. Both FromServer overloads call it before decoding.
    /// </summary>
    internal void EnsureData()
    {
        SetMagmaArray();
        SetGiantsArray();
        SetMarshArray();
        SetMechArray();
        SetUndeadArray();
    }

    /// <summary>
    /// Sets every entry false but keeps each list's length, so fixed-index reads still work
    /// afterwards. Counters, id and PlayerPrefs are untouched. It does not pad first, so a null
    /// list throws here.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < GiantsAttackTalents.Count; i++)
            GiantsAttackTalents[i] = false;
        for (int i = 0; i < GiantsSurvivalTalents.Count; i++)
            GiantsSurvivalTalents[i] = false;
        for (int i = 0; i < GiantsFortificationTalents.Count; i++)
            GiantsFortificationTalents[i] = false;
        for (int i = 0; i < UndeadAttackTalents.Count; i++)
            UndeadAttackTalents[i] = false;
        for (int i = 0; i < UndeadSurvivalTalents.Count; i++)
            UndeadSurvivalTalents[i] = false;
        for (int i = 0; i < UndeadFortificationTalents.Count; i++)
            UndeadFortificationTalents[i] = false;
        for (int i = 0; i < MarshAttackTalents.Count; i++)
            MarshAttackTalents[i] = false;
        for (int i = 0; i < MarshSurvivalTalents.Count; i++)
            MarshSurvivalTalents[i] = false;
        for (int i = 0; i < MarshFortificationTalents.Count; i++)
            MarshFortificationTalents[i] = false;
        for (int i = 0; i < MagmaAttackTalents.Count; i++)
            MagmaAttackTalents[i] = false;
        for (int i = 0; i < MagmaSurvivalTalents.Count; i++)
            MagmaSurvivalTalents[i] = false;
        for (int i = 0; i < MagmaFortificationTalents.Count; i++)
            MagmaFortificationTalents[i] = false;

        for (int i = 0; i < MechAttackTalents.Count; i++)
            MechAttackTalents[i] = false;
        for (int i = 0; i < MechSurvivalTalents.Count; i++)
            MechSurvivalTalents[i] = false;
        for (int i = 0; i < MechFortificationTalents.Count; i++)
            MechFortificationTalents[i] = false;
    }

    /// <summary>
    /// Number of true entries across the three Giants lists, 0 to 54 when each holds 18. MaxLevel
    /// and GetBestRace compare these totals.
    /// </summary>
    public int CountGiants()
    {
        int ret = 0;
        for (int i = 0; i < GiantsAttackTalents.Count; i++)
            ret = ret + (GiantsAttackTalents[i] ? 1 : 0);
        for (int i = 0; i < GiantsFortificationTalents.Count; i++)
            ret = ret + (GiantsFortificationTalents[i] ? 1 : 0);
        for (int i = 0; i < GiantsSurvivalTalents.Count; i++)
            ret = ret + (GiantsSurvivalTalents[i] ? 1 : 0);

        return ret;
    }
    /// <summary>
    /// Same count for the Undead lists.
    /// </summary>
    public int CountUndead()
    {
        int ret = 0;
        for (int i = 0; i < UndeadAttackTalents.Count; i++)
            ret = ret + (UndeadAttackTalents[i] ? 1 : 0);
        for (int i = 0; i < UndeadFortificationTalents.Count; i++)
            ret = ret + (UndeadFortificationTalents[i] ? 1 : 0);
        for (int i = 0; i < UndeadSurvivalTalents.Count; i++)
            ret = ret + (UndeadSurvivalTalents[i] ? 1 : 0);

        return ret;
    }

    /// <summary>
    /// Same count for the Magma lists.
    /// </summary>
    public int CountMagma()
    {
        int ret = 0;
        for (int i = 0; i < MagmaAttackTalents.Count; i++)
            ret = ret + (MagmaAttackTalents[i] ? 1 : 0);
        for (int i = 0; i < MagmaFortificationTalents.Count; i++)
            ret = ret + (MagmaFortificationTalents[i] ? 1 : 0);
        for (int i = 0; i < MagmaSurvivalTalents.Count; i++)
            ret = ret + (MagmaSurvivalTalents[i] ? 1 : 0);

        return ret;
    }

    /// <summary>
    /// Same count for the Marsh lists.
    /// </summary>
    public int CountMarsh()
    {
        int ret = 0;
        for (int i = 0; i < MarshAttackTalents.Count; i++)
            ret = ret + (MarshAttackTalents[i] ? 1 : 0);
        for (int i = 0; i < MarshFortificationTalents.Count; i++)
            ret = ret + (MarshFortificationTalents[i] ? 1 : 0);
        for (int i = 0; i < MarshSurvivalTalents.Count; i++)
            ret = ret + (MarshSurvivalTalents[i] ? 1 : 0);

        return ret;
    }

    /// <summary>
    /// Same count for the Mech lists.
    /// </summary>
    public int CountMech()
    {
        int ret = 0;
        for (int i = 0; i < MechAttackTalents.Count; i++)
            ret = ret + (MechAttackTalents[i] ? 1 : 0);
        for (int i = 0; i < MechFortificationTalents.Count; i++)
            ret = ret + (MechFortificationTalents[i] ? 1 : 0);
        for (int i = 0; i < MechSurvivalTalents.Count; i++)
            ret = ret + (MechSurvivalTalents[i] ? 1 : 0);

        return ret;
    }

    /// <summary>
    /// Highest of the five group totals. Example: Marsh 12, Mech 20 and the rest 0 gives 20.
    /// </summary>
    public int MaxLevel()
    {
        return Math.Max(CountMarsh(), Math.Max(CountMagma(), Math.Max(CountMech(), Math.Max(CountGiants(), CountUndead()))));
    }

    /// <summary>
    /// Returns the index of the group with the most set talents, using the numbering
    /// CreateAI_Talents takes: 0 Marsh, 1 Giants, 2 Magma, 3 Undead, 4 Mech.
    /// </summary>
    public int GetBestRace()
    {
        var giants = CountGiants();
        var undead = CountUndead();
        var mech = CountMech();
        var magma = CountMagma();
        var marsh = CountMarsh();

        // Each branch checks one group against the other four with >=, so ties go to the earliest
        // branch. Example: Giants 10, Magma 10 and the others 3 returns 1; all five at 0 returns
        // 0.
        if (marsh >= magma && marsh >= undead && marsh >= mech && marsh >= giants)
        {
            return 0;
        }
        else if (giants >= marsh && giants >= undead && giants >= mech && giants >= magma)
        {
            return 1;
        }
        else if (magma >= marsh && magma >= undead && magma >= mech && magma >= giants)
        {
            return 2;
        }
        else if (undead >= marsh && undead >= magma && undead >= mech && undead >= giants)
        {
            return 3;
        }
        else if (mech >= marsh && mech >= magma && mech >= undead && mech >= giants)
        {
            return 4;
        }

        return 0;
    }

    /// <summary>
    /// Spends count random talent points in one group, with index numbered as GetBestRace returns
    /// it; any other index does nothing. Entries already true stay true, so the lists hold exactly
    /// the drawn counts only if they start all false, as after Clear.
    /// </summary>
    internal void CreateAI_Talents(int index, int count)
    {
        switch (index)
        {
            case 0:
                CreateMarshTalents(count);
                break;

            case 1:
                CreateGiantsTalents(count);
                break;

            case 2:
                CreateMagmaTalents(count);
                break;

            case 3:
                CreateUndeadTalents(count);
                break;

            case 4:
                CreateMechTalents(count);
                break;

                default:
                break;
        }
    }

    /// <summary>
    /// Splits total points over three trees of at most 18 each, then fills each tree from index 0
    /// upward. total is expected to be at most 54: once all three trees hold 18, no pass adds to i.
    /// A total of 0 or less skips the loop and sets nothing.
    /// </summary>
    void CreateMarshTalents(int total)
    {
        // Point counts per tree; slot 0 goes to Attack, slot 1 to Fortification and slot 2 to
        // Survival when they are applied below.
        int[] talents = { 0,0,0};
        
        // i is the number of points placed so far. It advances only when a step is accepted and
        // stops exactly at total, because no step is larger than total - i.
        for (int i = 0; i < total; )
        {
            // Random.Range with ints leaves out the upper bound, so this draws 0 to min(9, total -
            // i) - 1. Turning 0 into 1 makes each step 1 to 8, with 1 twice as likely as any other
            // value. Example: total 20 at i = 18 draws 0 or 1, so the step is 1.
            int value = UnityEngine.Random.Range(0, System.Math.Min(9, total - i));
            if (value == 0) value = 1;
            
              
            // Chooses a tree uniformly from 0, 1 and 2. If that tree already holds 18, the pass
            // changes nothing and the loop draws again.
            int tree = UnityEngine.Random.Range(0, 3);

            if (talents[tree] < 18)
            {
                // Clips the step to the room left in the tree. Example: a tree at 15 with a step
                // of 7 takes 3 and reaches 18, and i advances by 3, not 7.
                if (talents[tree] + value > 18)
                {
                    value = (18 - talents[tree]);
                }

                talents[tree] = talents[tree] + value;
                i = i + value;
            }
               

        }

        // Each SetMarsh_* call marks entries 0 to n - 1, so the talents set here form a prefix of
        // each list.
        SetMarsh_Attack(talents[0]);
        SetMarsh_Fortification(talents[1]);
        SetMarsh_Survival(talents[2]);
    }

    /// <summary>
    /// Same allocation as CreateMarshTalents, applied to the Giants lists; total is again expected
    /// to be at most 54.
    /// </summary>
    void CreateGiantsTalents(int total)
    {
        int[] talents = { 0, 0, 0 };

        for (int i = 0; i < total;)
        {
            int value = UnityEngine.Random.Range(0, System.Math.Min(9, total - i));
            if (value == 0) value = 1;


            int tree = UnityEngine.Random.Range(0, 3);

            if (talents[tree] < 18)
            {
                if (talents[tree] + value > 18)
                {
                    value = (18 - talents[tree]);
                }

                talents[tree] = talents[tree] + value;
                i = i + value;
            }


        }

        // Slot 0 goes to Attack, 1 to Fortification and 2 to Survival, each filled as a prefix.
        SetGiants_Attack(talents[0]);
        SetGiants_Fortification(talents[1]);
        SetGiants_Survival(talents[2]);
    }

    /// <summary>
    /// Same allocation as CreateMarshTalents, applied to the Magma lists.
    /// </summary>
    void CreateMagmaTalents(int total)
    {
        int[] talents = { 0, 0, 0 };

        for (int i = 0; i < total;)
        {
            int value = UnityEngine.Random.Range(0, System.Math.Min(9, total - i));
            if (value == 0) value = 1;


            int tree = UnityEngine.Random.Range(0, 3);

            if (talents[tree] < 18)
            {
                if (talents[tree] + value > 18)
                {
                    value = (18 - talents[tree]);
                }

                talents[tree] = talents[tree] + value;
                i = i + value;
            }


        }

        SetMagma_Attack(talents[0]);
        SetMagma_Fortification(talents[1]);
        SetMagma_Survival(talents[2]);
    }

    /// <summary>
    /// Same allocation as CreateMarshTalents, applied to the Undead lists.
    /// </summary>
    void CreateUndeadTalents(int total)
    {

        int[] talents = { 0, 0, 0 };

        for (int i = 0; i < total;)
        {
            int value = UnityEngine.Random.Range(0, System.Math.Min(9, total - i));
            if (value == 0) value = 1;


            int tree = UnityEngine.Random.Range(0, 3);

            if (talents[tree] < 18)
            {
                if (talents[tree] + value > 18)
                {
                    value = (18 - talents[tree]);
                }

                talents[tree] = talents[tree] + value;
                i = i + value;
            }


        }

        SetUndead_Attack(talents[0]);
        SetUndead_Fortification(talents[1]);
        SetUndead_Survival(talents[2]);
    }

    /// <summary>
    /// Same allocation as CreateMarshTalents, applied to the Mech lists.
    /// </summary>
    void CreateMechTalents(int total)
    {
        int[] talents = { 0, 0, 0 };

        for (int i = 0; i < total;)
        {
            int value = UnityEngine.Random.Range(0, System.Math.Min(9, total - i));
            if (value == 0) value = 1;


            int tree = UnityEngine.Random.Range(0, 3);

            if (talents[tree] < 18)
            {
                if (talents[tree] + value > 18)
                {
                    value = (18 - talents[tree]);
                }

                talents[tree] = talents[tree] + value;
                i = i + value;
            }


        }

        SetMech_Attack(talents[0]);
        SetMech_Fortification(talents[1]);
        SetMech_Survival(talents[2]);
    }

    /// <summary>
    /// Marks entries 0 to talentCount - 1 true, leaves the rest unchanged and never clears. After
    /// padding the list holds at least 18 entries, so a talentCount up to 18 is in range. A larger
    /// count throws ArgumentOutOfRangeException once i reaches Count, and 0 or less does nothing.
    /// </summary>
    internal void SetGiants_Attack(int talentCount)
    {
        SetGiantsArray();
        if (GiantsAttackTalents == null)
            GiantsAttackTalents = new List<bool>();

        for (int i = 0; i < talentCount; i++)
        {
            GiantsAttackTalents[i] = true;
        }

    }

    /// <summary>
    /// Prefix marking on the Giants Fortification list, with the same range rules as
    /// SetGiants_Attack.
    /// </summary>
    internal void SetGiants_Fortification(int talentCount)
    {
        SetGiantsArray();
        if (GiantsFortificationTalents == null)
            GiantsFortificationTalents = new List<bool>();

        for (int i = 0; i < talentCount; i++)
        {
            GiantsFortificationTalents[i] = true;
        }

    }

    /// <summary>
    /// Prefix marking on the Giants Survival list, with the same range rules.
    /// </summary>
    internal void SetGiants_Survival(int talentCount)
    {
        SetGiantsArray();
        if (GiantsSurvivalTalents == null)
            GiantsSurvivalTalents = new List<bool>();

        for (int i = 0; i < talentCount; i++)
        {
            GiantsSurvivalTalents[i] = true;
        }

    }

    /// <summary>
    /// Prefix marking on the Marsh Attack list; CreateMarshTalents passes at most 18, which stays
    /// in range after padding.
    /// </summary>
    internal void SetMarsh_Attack(int talentCount)
    {
        SetMarshArray();
        if (MarshAttackTalents == null)
            MarshAttackTalents = new List<bool>();

        for (int i = 0; i < talentCount; i++)
        {
            MarshAttackTalents[i] = true;
        }

    }

    /// <summary>
    /// Prefix marking on the Marsh Fortification list, with the same range rules.
    /// </summary>
    internal void SetMarsh_Fortification(int talentCount)
    {
        SetMarshArray();
        if (MarshFortificationTalents == null)
            MarshFortificationTalents = new List<bool>();

        for (int i = 0; i < talentCount; i++)
        {
            MarshFortificationTalents[i] = true;
        }

    }

    /// <summary>
    /// Prefix marking on the Marsh Survival list, with the same range rules.
    /// </summary>
    internal void SetMarsh_Survival(int talentCount)
    {
        SetMarshArray();
        if (MarshSurvivalTalents == null)
            MarshSurvivalTalents = new List<bool>();

        for (int i = 0; i < talentCount; i++)
        {
            MarshSurvivalTalents[i] = true;
        }

    }

    /// <summary>
    /// Prefix marking on the Magma Attack list, with the same range rules.
    /// </summary>
    internal void SetMagma_Attack(int talentCount)
    {
        SetMagmaArray();
        if (MagmaAttackTalents == null)
            MagmaAttackTalents = new List<bool>();

        for (int i = 0; i < talentCount; i++)
        {
            MagmaAttackTalents[i] = true;
        }

    }

    /// <summary>
    /// Prefix marking on the Magma Fortification list, with the same range rules.
    /// </summary>
    internal void SetMagma_Fortification(int talentCount)
    {
        SetMagmaArray();
        if (MagmaFortificationTalents == null)
            MagmaFortificationTalents = new List<bool>();

        for (int i = 0; i < talentCount; i++)
        {
            MagmaFortificationTalents[i] = true;
        }

    }

    /// <summary>
    /// Prefix marking on the Magma Survival list, with the same range rules.
    /// </summary>
    internal void SetMagma_Survival(int talentCount)
    {
        SetMagmaArray();
        if (MagmaSurvivalTalents == null)
            MagmaSurvivalTalents = new List<bool>();

        for (int i = 0; i < talentCount; i++)
        {
            MagmaSurvivalTalents[i] = true;
        }

    }

    /// <summary>
    /// Prefix marking on the Undead Attack list, with the same range rules.
    /// </summary>
    internal void SetUndead_Attack(int talentCount)
    {
        SetUndeadArray();
        if (UndeadAttackTalents == null)
            UndeadAttackTalents = new List<bool>();

        for (int i = 0; i < talentCount; i++)
        {
            UndeadAttackTalents[i] = true;
        }

    }

    /// <summary>
    /// Prefix marking on the Undead Fortification list, with the same range rules.
    /// </summary>
    internal void SetUndead_Fortification(int talentCount)
    {
        SetUndeadArray();
        if (UndeadFortificationTalents == null)
            UndeadFortificationTalents = new List<bool>();

        for (int i = 0; i < talentCount; i++)
        {
            UndeadFortificationTalents[i] = true;
        }

    }

    /// <summary>
    /// Prefix marking on the Undead Survival list, with the same range rules.
    /// </summary>
    internal void SetUndead_Survival(int talentCount)
    {
        SetUndeadArray();
        if (UndeadSurvivalTalents == null)
            UndeadSurvivalTalents = new List<bool>();

        for (int i = 0; i < talentCount; i++)
        {
            UndeadSurvivalTalents[i] = true;
        }

    }

    /// <summary>
    /// Prefix marking on the Mech Attack list, with the same range rules.
    /// </summary>
    internal void SetMech_Attack(int talentCount)
    {
        SetMechArray();
        if (MechAttackTalents == null)
            MechAttackTalents = new List<bool>();

        for (int i = 0; i < talentCount; i++)
        {
            MechAttackTalents[i] = true;
        }

    }

    /// <summary>
    /// Prefix marking on the Mech Fortification list, with the same range rules.
    /// </summary>
    internal void SetMech_Fortification(int talentCount)
    {
        SetMechArray();
        if (MechFortificationTalents == null)
            MechFortificationTalents = new List<bool>();

        for (int i = 0; i < talentCount; i++)
        {
            MechFortificationTalents[i] = true;
        }

    }

    /// <summary>
    /// Prefix marking on the Mech Survival list, with the same range rules.
    /// </summary>
    internal void SetMech_Survival(int talentCount)
    {
        SetMechArray();
        if (MechSurvivalTalents == null)
            MechSurvivalTalents = new List<bool>();

        for (int i = 0; i < talentCount; i++)
        {
            MechSurvivalTalents[i] = true;
        }

    }

    /// <summary>
    /// Creates any null Giants list and appends false until it has 18 entries. Example: a list of 5
    /// gets one append at each i from 5 to 17 and ends at 18. A list of 20 is left as it is, so 18
    /// is a minimum length, not a fixed one.
    /// </summary>
    internal void SetGiantsArray()
    {
        if (GiantsAttackTalents == null)
            GiantsAttackTalents = new List<bool>();

        for(int i = 0; i < 18; i++)
        {
            if (GiantsAttackTalents.Count <= i)
                GiantsAttackTalents.Add(false);
        }

        if (GiantsSurvivalTalents == null)
            GiantsSurvivalTalents = new List<bool>();

        for (int i = 0; i < 18; i++)
        {
            if (GiantsSurvivalTalents.Count <= i)
                GiantsSurvivalTalents.Add(false);
        }

        if (GiantsFortificationTalents == null)
            GiantsFortificationTalents = new List<bool>();

        for (int i = 0; i < 18; i++)
        {
            if (GiantsFortificationTalents.Count <= i)
                GiantsFortificationTalents.Add(false);
        }
    }

    /// <summary>
    /// Same null-and-pad step for the three Marsh lists; existing values are kept.
    /// </summary>
    internal void SetMarshArray()
    {
        if (MarshAttackTalents == null)
            MarshAttackTalents = new List<bool>();

        for (int i = 0; i < 18; i++)
        {
            if (MarshAttackTalents.Count <= i)
                MarshAttackTalents.Add(false);
        }

        if (MarshSurvivalTalents == null)
            MarshSurvivalTalents = new List<bool>();

        for (int i = 0; i < 18; i++)
        {
            if (MarshSurvivalTalents.Count <= i)
                MarshSurvivalTalents.Add(false);
        }

        if (MarshFortificationTalents == null)
            MarshFortificationTalents = new List<bool>();

        for (int i = 0; i < 18; i++)
        {
            if (MarshFortificationTalents.Count <= i)
                MarshFortificationTalents.Add(false);
        }
    }
    /// <summary>
    /// Same null-and-pad step for the three Magma lists.
    /// </summary>
    internal void SetMagmaArray()
    {
        if (MagmaAttackTalents == null)
            MagmaAttackTalents = new List<bool>();

        for (int i = 0; i < 18; i++)
        {
            if (MagmaAttackTalents.Count <= i)
                MagmaAttackTalents.Add(false);
        }

        if (MagmaSurvivalTalents == null)
            MagmaSurvivalTalents = new List<bool>();

        for (int i = 0; i < 18; i++)
        {
            if (MagmaSurvivalTalents.Count <= i)
                MagmaSurvivalTalents.Add(false);
        }

        if (MagmaFortificationTalents == null)
            MagmaFortificationTalents = new List<bool>();

        for (int i = 0; i < 18; i++)
        {
            if (MagmaFortificationTalents.Count <= i)
                MagmaFortificationTalents.Add(false);
        }
    }

    /// <summary>
    /// Same null-and-pad step for the three Undead lists.
    /// </summary>
    internal void SetUndeadArray()
    {
        if (UndeadAttackTalents == null)
            UndeadAttackTalents = new List<bool>();

        for (int i = 0; i < 18; i++)
        {
            if (UndeadAttackTalents.Count <= i)
                UndeadAttackTalents.Add(false);
        }

        if (UndeadSurvivalTalents == null)
            UndeadSurvivalTalents = new List<bool>();

        for (int i = 0; i < 18; i++)
        {
            if (UndeadSurvivalTalents.Count <= i)
                UndeadSurvivalTalents.Add(false);
        }

        if (UndeadFortificationTalents == null)
            UndeadFortificationTalents = new List<bool>();

        for (int i = 0; i < 18; i++)
        {
            if (UndeadFortificationTalents.Count <= i)
                UndeadFortificationTalents.Add(false);
        }
    }

    /// <summary>
    /// Same null-and-pad step for the three Mech lists.
    /// </summary>
    internal void SetMechArray()
    {
        if (MechAttackTalents == null)
            MechAttackTalents = new List<bool>();

        for (int i = 0; i < 18; i++)
        {
            if (MechAttackTalents.Count <= i)
                MechAttackTalents.Add(false);
        }

        if (MechSurvivalTalents == null)
            MechSurvivalTalents = new List<bool>();

        for (int i = 0; i < 18; i++)
        {
            if (MechSurvivalTalents.Count <= i)
                MechSurvivalTalents.Add(false);
        }

        if (MechFortificationTalents == null)
            MechFortificationTalents = new List<bool>();

        for (int i = 0; i < 18; i++)
        {
            if (MechFortificationTalents.Count <= i)
                MechFortificationTalents.Add(false);
        }
    }

    /// <summary>
    /// Counts the set Marsh talents and returns the cost table entry at that count. Example: 0 set
    /// gives cost[0] = 1, and 5 set gives cost[5] = 5. The loop reads the Survival and
    /// Fortification lists at Attack indices, so those lists need at least as many entries as the
    /// Attack list; the padding gives that when all three hold 18.
    /// </summary>
    internal int GetMarshTalentCost()
    {
        int count = 0;
        for (int i = 0; i < MarshAttackTalents.Count; i++)
        {
            if(MarshAttackTalents[i])
            count+=1;
            if (MarshSurvivalTalents[i])
                count += 1;
            if (MarshFortificationTalents[i])
                count += 1;
        }

        return cost[count];
    }
    /// <summary>
    /// Same count-then-lookup for the Giants lists. Example: 12 set gives cost[12] = 13.
    /// </summary>
    internal int GetGiantTalentCost()
    {
        int count = 0;
        for (int i = 0; i < GiantsAttackTalents.Count; i++)
        {
            if (GiantsAttackTalents[i])
                count += 1;
            if (GiantsSurvivalTalents[i])
                count += 1;
            if (GiantsFortificationTalents[i])
                count += 1;
        }

        return cost[count];
    }
    /// <summary>
    /// Same count-then-lookup for the Magma lists. Example: 20 set gives cost[20] = 34.
    /// </summary>
    internal int GetMagmaTalentCost()
    {
        int count = 0;
        for (int i = 0; i < MagmaAttackTalents.Count; i++)
        {
            if (MagmaAttackTalents[i])
                count += 1;
            if (MagmaSurvivalTalents[i])
                count += 1;
            if (MagmaFortificationTalents[i])
                count += 1;
        }

        return cost[count];
    }
    /// <summary>
    /// Same count-then-lookup for the Undead lists. Example: 30 set gives cost[30] = 89.
    /// </summary>
    internal int GetUndeadTalentCost()
    {
        int count = 0;
        for (int i = 0; i < UndeadAttackTalents.Count; i++)
        {
            if (UndeadAttackTalents[i])
                count += 1;
            if (UndeadSurvivalTalents[i])
                count += 1;
            if (UndeadFortificationTalents[i])
                count += 1;
        }

        return cost[count];
    }
    /// <summary>
    /// Same count-then-lookup for the Mech lists. Example: 40 set gives cost[40] = 143.
    /// </summary>
    internal int GetMechTalentCost()
    {
        int count = 0;
        for (int i = 0; i < MechAttackTalents.Count; i++)
        {
            if (MechAttackTalents[i])
                count += 1;
            if (MechSurvivalTalents[i])
                count += 1;
            if (MechFortificationTalents[i])
                count += 1;
        }

        return cost[count];
    }
    /// <summary>
    /// Adds 0.05 each for Attack entries 0, 2, 8 and 13 and 0.1 each for 3 and 16, so the result is
    /// at most 0.4. Across this getter, Mech_CriticalStrike, Mech_CriticalLifesteal,
    /// Mech_EnergyLightningSummon and Mech_CounterStrike, each of the 18 Mech Attack indices is
    /// read by exactly one. Float addition makes the totals approximate, so all six set gives about
    /// 0.4f rather than exactly 0.4f.
    /// </summary>
    internal float Mech_CreatureDamagePercent()
    {
        float ret = 0;

        if (MechAttackTalents[0])
        {
            ret += 0.05f;
        }

        if (MechAttackTalents[2])
        {
            ret += 0.05f;
        }

        if (MechAttackTalents[3])
        {
            ret += 0.1f;
        }

        if (MechAttackTalents[8])
        {
            ret += 0.05f;
        }

        if (MechAttackTalents[13])
        {
            ret += 0.05f;
        }

        if (MechAttackTalents[16])
        {
            ret += 0.1f;
        }

        return ret;
    }

    /// <summary>
    /// Mech crit chance as a fraction, at most 0.3 with all five talents.
    /// </summary>
    internal float Mech_CriticalStrike()
    {
        // Index 5 is the single 0.1 step, and 1, 7, 11 and 15 add 0.05 each; Magma_CriticalStrike
        // and Marsh_CriticalStrike use the same layout.
        float ret = 0;

        if (MechAttackTalents[1])
        {
            ret += 0.05f;
        }
        if (MechAttackTalents[5])
        {
            ret += 0.1f;
        }
        if (MechAttackTalents[7])
        {
            ret += 0.05f;
        }
        if (MechAttackTalents[11])
        {
            ret += 0.05f;
        }
        if (MechAttackTalents[15])
        {
            ret += 0.05f;
        }       

        return ret;
    }

    /// <summary>
    /// Attack entries 4 and 9 add 0.05 and entry 12 adds 0.1, up to 0.2; all three set gives about
    /// 0.2.
    /// </summary>
    internal float Mech_CriticalLifesteal()
    {
        float ret = 0;

        if (MechAttackTalents[4])
        {
            ret += 0.05f;
        }
        if (MechAttackTalents[9])
        {
            ret += 0.05f;
        }
        if (MechAttackTalents[12])
        {
            ret += 0.1f;
        }

        return ret;
    }

    /// <summary>
    /// Attack entries 6 and 10 add 0.04 and entry 14 adds 0.08, up to 0.16.
    /// </summary>
    internal float Mech_EnergyLightningSummon()
    {
        float ret = 0;

        if (MechAttackTalents[6])
        {
            ret += 0.04f;
        }
        if (MechAttackTalents[10])
        {
            ret += 0.04f;
        }
        if (MechAttackTalents[14])
        {
            ret += 0.08f;
        }

        return ret;
    }

    /// <summary>
    /// Returns false only for a null list. A non-null list shorter than 18 would throw at index 17,
    /// which the padding methods rule out.
    /// </summary>
    internal bool Mech_CounterStrike()
    {
        if (MechAttackTalents == null)
            return false;


        return (MechAttackTalents[17]);
    }

    /// <summary>
    /// Adds 0.05 for each of Fortification entries 0, 2, 3, 5, 8, 11 and 13 and 0.1 for 16, up to
    /// 0.45. Across the six Mech Fortification getters, each of the 18 indices is read by exactly
    /// one.
    /// </summary>
    internal float Mech_BuildingHitpointsPercent()
    {
        float ret = 0;

        if (MechFortificationTalents[0])
        {
            ret += 0.05f;
        }

        if (MechFortificationTalents[2])
        {
            ret += 0.05f;
        }

        if (MechFortificationTalents[3])
        {
            ret += 0.05f;
        }

        if (MechFortificationTalents[5])
        {
            ret += 0.05f;
        }

        if (MechFortificationTalents[11])
        {
            ret += 0.05f;
        }

        if (MechFortificationTalents[8])
        {
            ret += 0.05f;
        }

        if (MechFortificationTalents[13])
        {
            ret += 0.05f;
        }

        if (MechFortificationTalents[16])
        {
            ret += 0.1f;
        }


        return ret;
    }

    /// <summary>
    /// Fortification entries 1, 7 and 15 add 0.05 each, up to 0.15; the Undead, Marsh and Magma
    /// armor getters use the same three indices.
    /// </summary>
    internal float Mech_BuildingArmorBonus()
    {
        float ret = 0;

        if (MechFortificationTalents[1])
        {
            ret += 0.05f;
        }

        if (MechFortificationTalents[7])
        {
            ret += 0.05f;
        }

        if (MechFortificationTalents[15])
        {
            ret += 0.05f;
        }

        return ret;
    }

    /// <summary>
    /// Fortification entries 4 and 9 add 0.04 and entry 12 adds 0.08, up to 0.16.
    /// </summary>
    internal float Mech_BuildingPowerSource()
    {
        float ret = 0;

        if (MechFortificationTalents[4])
        {
            ret += 0.04f;
        }

        if (MechFortificationTalents[9])
        {
            ret += 0.04f;
        }

        if (MechFortificationTalents[12])
        {
            ret += 0.08f;
        }

        return ret;
    }

    /// <summary>
    /// Mech building regeneration as a whole number, at most 60.
    /// </summary>
    internal int Mech_BuildingRegeneration()
    {
        int ret = 0;

        // Entries 6 and 10 add 15 each and entry 14 adds 30; an int sum like this has none of the
        // rounding the float getters carry.
        if (MechFortificationTalents[6])
        {
            ret += 15;
        }

        if (MechFortificationTalents[10])
        {
            ret += 15;
        }

        if (MechFortificationTalents[14])
        {
            ret += 30;
        }


        return ret;
    }

    /// <summary>
    /// Returns 0.2 when Fortification entry 17 is set and 0 otherwise. Unlike the bool getters it
    /// has no null check, so it needs a non-null list.
    /// </summary>
    internal float Mech_SpareParts()
    {   
        if (MechFortificationTalents[17])
        {
            return 0.2f;
        }


        return 0;
    }

    /// <summary>
    /// Adds 0.05 for each of Survival entries 0, 2, 3, 8, 13 and 16, up to 0.3. Across the five
    /// Mech Survival getters, each of the 18 indices is read by exactly one.
    /// </summary>
    internal float Mech_CreatureLifePercentage()
    {
        float ret = 0;

        if (MechSurvivalTalents[0])
        {
            ret += 0.05f;
        }

        if (MechSurvivalTalents[2])
        {
            ret += 0.05f;
        }

        if (MechSurvivalTalents[3])
        {
            ret += 0.05f;
        }

        if (MechSurvivalTalents[8])
        {
            ret += 0.05f;
        }

        if (MechSurvivalTalents[13])
        {
            ret += 0.05f;
        }

        if (MechSurvivalTalents[16])
        {
            ret += 0.05f;
        }

        return ret;
    }

    /// <summary>
    /// Survival entries 1, 7, 11 and 15 add 20 each and entry 5 adds 40, up to 120.
    /// </summary>
    internal int Mech_CreatureLifeValue()
    {
        int ret = 0;

        if (MechSurvivalTalents[1])
        {
            ret += 20;
        }

        if (MechSurvivalTalents[5])
        {
            ret += 40;
        }

        if (MechSurvivalTalents[7])
        {
            ret += 20;
        }

        if (MechSurvivalTalents[11])
        {
            ret += 20;
        }

        if (MechSurvivalTalents[15])
        {
            ret += 20;
        }

        return ret;
    }

    /// <summary>
    /// Survival entries 4 and 9 add 0.02 and entry 12 adds 0.04, up to 0.08.
    /// </summary>
    internal float Mech_SharpArmor()
    {
        float ret = 0;

        if (MechSurvivalTalents[4])
        {
            ret += 0.02f;
        }

        if (MechSurvivalTalents[9])
        {
            ret += 0.02f;
        }

        if (MechSurvivalTalents[12])
        {
            ret += 0.04f;
        }

        return ret;
    }

    /// <summary>
    /// Survival entries 6 and 10 add 0.05 and entry 14 adds 0.1, up to 0.2.
    /// </summary>
    internal float Mech_Shockwave()
    {
        float ret = 0;

        if (MechSurvivalTalents[6])
        {
            ret += 0.05f;
        }

        if (MechSurvivalTalents[10])
        {
            ret += 0.05f;
        }

        if (MechSurvivalTalents[14])
        {
            ret += 0.1f;
        }

        return ret;
    }

    /// <summary>
    /// Reads Survival entry 17 and returns false for a null list; like Mech_CounterStrike, a
    /// non-null list must hold at least 18 entries.
    /// </summary>
    internal bool Mechs_SpaceMech()
    {
        if (MechSurvivalTalents == null)
            return false;


        return (MechSurvivalTalents[17]);
    }

    /// <summary>
    /// Same layout as the Mech and Marsh versions: Survival entries 0, 2, 3, 8, 13 and 16 add 0.05
    /// each, up to 0.3.
    /// </summary>
    internal float Undead_CreatureLifePercentage()
    {
        float ret = 0;

        if (UndeadSurvivalTalents[0])
        {
            ret += 0.05f;
        }
        if (UndeadSurvivalTalents[2])
        {
            ret += 0.05f;
        }
        if (UndeadSurvivalTalents[3])
        {
            ret += 0.05f;
        }
        if (UndeadSurvivalTalents[8])
        {
            ret += 0.05f;
        }
        if (UndeadSurvivalTalents[13])
        {
            ret += 0.05f;
        }
        if (UndeadSurvivalTalents[16])
        {
            ret += 0.05f;
        }

        return ret;
    }

    /// <summary>
    /// Survival entries 1, 7, 11 and 15 add 25 each and entry 5 adds 50, up to 150.
    /// </summary>
    internal int Undead_CreatureLifeValue()
    {
        int ret = 0;

        if (UndeadSurvivalTalents[1])
        {
            ret += 25;
        }
        if (UndeadSurvivalTalents[5])
        {
            ret += 50;
        }
        if (UndeadSurvivalTalents[7])
        {
            ret += 25;
        }
        if (UndeadSurvivalTalents[11])
        {
            ret += 25;
        }
        if (UndeadSurvivalTalents[15])
        {
            ret += 25;
        }

        return ret;
    }

    /// <summary>
    /// Fortification entries 0, 2, 3, 5, 8, 11 and 13 add 0.05 each and entry 16 adds 0.1, up to
    /// 0.45.
    /// </summary>
    internal float Undead_BuildingLifePercent()
    {
        float ret = 0;

        if (UndeadFortificationTalents[0])
        {
            ret += 0.05f;
        }
        if (UndeadFortificationTalents[2])
        {
            ret += 0.05f;
        }
        if (UndeadFortificationTalents[3])
        {
            ret += 0.05f;
        }
        if (UndeadFortificationTalents[5])
        {
            ret += 0.05f;
        }
        if (UndeadFortificationTalents[8])
        {
            ret += 0.05f;
        }
        if (UndeadFortificationTalents[11])
        {
            ret += 0.05f;
        }
        if (UndeadFortificationTalents[13])
        {
            ret += 0.05f;
        }
        if (UndeadFortificationTalents[16])
        {
            ret += 0.1f;
        }

        return ret;
    }

    /// <summary>
    /// Fortification entries 1, 7 and 15 add 0.05 each, up to 0.15.
    /// </summary>
    internal float Undead_BuildingArmor()
    {
        float ret = 0;

        if (UndeadFortificationTalents[1])
        {
            ret += 0.05f;
        }
        if (UndeadFortificationTalents[7])
        {
            ret += 0.05f;
        }
        if (UndeadFortificationTalents[15])
        {
            ret += 0.05f;
        }

        return ret;
    }

    /// <summary>
    /// An int sum: entry 4 adds 1, and entries 9 and 12 add 2 each, so all three set gives 5.
    /// </summary>
    internal int Undead_Blight()
    {
        int ret = 0;

        if (UndeadFortificationTalents[4])
        {
            ret += 1;
        }
        if (UndeadFortificationTalents[9])
        {
            ret += 2;
        }
        if (UndeadFortificationTalents[12])
        {
            ret += 2;
        }
        
        return ret;
    }

    /// <summary>
    /// Fortification entries 6 and 10 add 0.05 and entry 14 adds 0.1, up to 0.2.
    /// </summary>
    internal float Undead_EvilTwinChance()
    {
        float ret = 0;

        if (UndeadFortificationTalents[6])
        {
            ret += 0.05f;
        }
        if (UndeadFortificationTalents[10])
        {
            ret += 0.05f;
        }
        if (UndeadFortificationTalents[14])
        {
            ret += 0.1f;
        }
        

        return ret;
    }

    /// <summary>
    /// Returns 0.05 only when Fortification entry 17 is set. This completes the Undead
    /// Fortification tree, where each of the 18 indices feeds exactly one getter.
    /// </summary>
    internal float Undead_ArmyOfTheDead()
    {
        float ret = 0;

        if (UndeadFortificationTalents[17])
        {
            ret += 0.05f;
        }
        return ret;
    }

   
    /// <summary>
    /// Survival entries 4 and 9 add 0.02 and entry 12 adds 0.04, up to 0.08.
    /// </summary>
    internal float Undead_LifeSteal()
    {
        float ret = 0;

        if (UndeadSurvivalTalents[4])
        {
            ret += 0.02f;
        }
        if (UndeadSurvivalTalents[9])
        {
            ret += 0.02f;
        }
        if (UndeadSurvivalTalents[12])
        {
            ret += 0.04f;
        }

        return ret;
    }

    /// <summary>
    /// Reads Survival entry 17 and returns false for a null list; the padding methods make index 17
    /// exist.
    /// </summary>
    internal bool Undead_Demon()
    {
        if (UndeadSurvivalTalents == null)
            return false;


        return (UndeadSurvivalTalents[17]);
    }

    /// <summary>
    /// Attack entries 4 and 9 add 0.0025 and entry 12 adds 0.005, up to 0.01. That is a much
    /// smaller scale than the other Undead Attack getters, so keep the weights in this range when
    /// changing them.
    /// </summary>
    internal float Undead_Nightfury()
    {
        float ret = 0;

        if (UndeadAttackTalents[4])
        {
            ret += 0.0025f;
        }
        if (UndeadAttackTalents[9])
        {
            ret += 0.0025f;
        }
        if (UndeadAttackTalents[12])
        {
            ret += 0.005f;
        }

        return ret;
    }
    /// <summary>
    /// Attack entries 6 and 10 add 0.002 and entry 14 adds 0.004, up to 0.008.
    /// </summary>
    internal float Undead_Shadowbane()
    {
        float ret = 0;

        if (UndeadAttackTalents[6])
        {
            ret += 0.002f;
        }
        if (UndeadAttackTalents[10])
        {
            ret += 0.002f;
        }
        if (UndeadAttackTalents[14])
        {
            ret += 0.004f;
        }

        return ret;
    }

    /// <summary>
    /// Returns 2.0 when Attack entry 17 is set, otherwise 0.
    /// </summary>
    internal float Undead_Haunt()
    {
        float ret = 0;

        if (UndeadAttackTalents[17])
        {
            ret += 2.0f;
        }
   
        return ret;
    }

    /// <summary>
    /// Attack entries 0, 2, 8 and 13 add 0.05 and entries 3 and 16 add 0.1, up to 0.4; all five
    /// groups' damage getters read these same indices.
    /// </summary>
    internal float Undead_CreatureDamagePercent()
    {
        float ret = 0;

        if (UndeadAttackTalents[0])
        {
            ret += 0.05f;
        }
        if (UndeadAttackTalents[2])
        {
            ret += 0.05f;
        }
        if (UndeadAttackTalents[3])
        {
            ret += 0.1f;
        }
        if (UndeadAttackTalents[8])
        {
            ret += 0.05f;
        }
        if (UndeadAttackTalents[13])
        {
            ret += 0.05f;
        }
        if (UndeadAttackTalents[16])
        {
            ret += 0.1f;
        }

        return ret;
    }

    /// <summary>
    /// Undead crit chance, at most 0.3. It starts at index 1, as Mech_CriticalStrike does.
    /// </summary>
    internal float Undead_CriticalStrike()
    {
        // Index 5 is the single 0.1 step, and indices 1, 7, 11 and 15 add 0.05 each.
        float ret = 0;

        if (UndeadAttackTalents[1])
        {
            ret += 0.05f;
        }
        if (UndeadAttackTalents[5])
        {
            ret += 0.1f;
        }
        if (UndeadAttackTalents[7])
        {
            ret += 0.05f;
        }
        if (UndeadAttackTalents[11])
        {
            ret += 0.05f;
        }
        if (UndeadAttackTalents[15])
        {
            ret += 0.05f;
        }

        return ret;
    }

    
    /// <summary>
    /// An int sum: Survival entries 6 and 10 add 6 each and entry 14 adds 12, up to 24. Together
    /// with the other Undead Survival getters it covers all 18 indices once.
    /// </summary>
    internal int Undead_CreatureRegen()
    {
        int ret = 0;

        if (UndeadSurvivalTalents[6])
        {
            ret += 6;
        }
        if (UndeadSurvivalTalents[10])
        {
            ret += 6;
        }
        if (UndeadSurvivalTalents[14])
        {
            ret += 12;
        }

        return ret;
    }

    /// <summary>
    /// The Giants Survival layout differs from the other groups: indices 0, 1, 7, 8, 11 and 15 add
    /// 0.05 each here, up to 0.3. Index 1 therefore belongs to this getter, not to the life value
    /// one.
    /// </summary>
    internal float Giants_CreatureLifePercentage()
    {
        float ret = 0;

        if (GiantsSurvivalTalents[0])
        {
            ret += 0.05f;
        }
        if (GiantsSurvivalTalents[1])
        {
            ret += 0.05f;
        }
        if (GiantsSurvivalTalents[7])
        {
            ret += 0.05f;
        }
        if (GiantsSurvivalTalents[8])
        {
            ret += 0.05f;
        }
        if (GiantsSurvivalTalents[11])
        {
            ret += 0.05f;
        }
        if (GiantsSurvivalTalents[15])
        {
            ret += 0.05f;
        }

        return ret;
    }

    /// <summary>
    /// An int sum: entries 5 and 10 add 5 each and entries 6 and 14 add 10 each, up to 30.
    /// </summary>
    internal int Giants_CreatureRegen()
    {
        int ret = 0;

        if (GiantsSurvivalTalents[5])
        {
            ret += 5;
        }
        if (GiantsSurvivalTalents[10])
        {
            ret += 5;
        }
        if (GiantsSurvivalTalents[6])
        {
            ret += 10;
        }
        if (GiantsSurvivalTalents[14])
        {
            ret += 10;
        }

        return ret;
    }


    /// <summary>
    /// Entries 3 and 13 add 50 each and entries 2 and 16 add 100 each, up to 300.
    /// </summary>
    internal int Giants_CreatureLifeValue()
    {
        int ret = 0;

        if (GiantsSurvivalTalents[3])
        {
            ret += 50;
        }
        if (GiantsSurvivalTalents[13])
        {
            ret += 50;
        }
        if (GiantsSurvivalTalents[2])
        {
            ret += 100;
        }
        if (GiantsSurvivalTalents[16])
        {
            ret += 100;
        }

        return ret;
    }

    /// <summary>
    /// Entries 4 and 12 add 0.1 and entry 9 adds 0.05, up to 0.25. Together with the Giants
    /// Survival getters above and Giants_SecondWind, it covers all 18 indices once.
    /// </summary>
    internal float Giants_CreatureArmor()
    {
        float ret = 0;

        if (GiantsSurvivalTalents[9])
        {
            ret += 0.05f;
        }
        if (GiantsSurvivalTalents[12])
        {
            ret += 0.1f;
        }
        if (GiantsSurvivalTalents[4])
        {
            ret += 0.1f;
        }

        return ret;
    }

    /// <summary>
    /// Reads Survival entry 17 and returns false for a null list.
    /// </summary>
    internal bool Giants_SecondWind()
    {
        if (GiantsSurvivalTalents == null)
            return false;


        return (GiantsSurvivalTalents[17]);
    }

    /// <summary>
    /// Attack entries 0, 2, 8 and 13 add 0.05 and entries 3 and 16 add 0.1, up to 0.4; the checks
    /// run in a different order but produce the same sum as the other groups.
    /// </summary>
    internal float Giants_CreatureDamagePercentage()
    {
        float ret = 0;

        if (GiantsAttackTalents[0])
        {
            ret += 0.05f;
        }

        if (GiantsAttackTalents[2])
        {
            ret += 0.05f;
        }

        if (GiantsAttackTalents[8])
        {
            ret += 0.05f;
        }

        if (GiantsAttackTalents[13])
        {
            ret += 0.05f;
        }

        if (GiantsAttackTalents[16])
        {
            ret += 0.1f;
        }

        if (GiantsAttackTalents[3])
        {
            ret += 0.1f;
        }            

        return ret;
    }

    /// <summary>
    /// Same weights as the other crit getters, listed in a different order: 1, 7, 11 and 15 add
    /// 0.05 and 5 adds 0.1, up to 0.3.
    /// </summary>
    internal float Giants_CreatureCritPercent()
    {
        float ret = 0;

        if (GiantsAttackTalents[1])
        {
            ret += 0.05f;
        }

        if (GiantsAttackTalents[7])
        {
            ret += 0.05f;
        }

        if (GiantsAttackTalents[11])
        {
            ret += 0.05f;
        }

        if (GiantsAttackTalents[15])
        {
            ret += 0.05f;
        }

        if (GiantsAttackTalents[5])
        {
            ret += 0.1f;
        }


        return ret;
    }

    /// <summary>
    /// Attack entries 4 and 12 add 0.1 and entry 9 adds 0.05, up to 0.25.
    /// </summary>
    internal float Giants_CreatureArmorPenetration()
    {
        float ret = 0;

        if (GiantsAttackTalents[4])
        {
            ret += 0.1f;
        }
        if (GiantsAttackTalents[12])
        {
            ret += 0.1f;
        }
        if (GiantsAttackTalents[9])
        {
            ret += 0.05f;
        }


        return ret;
    }

    /// <summary>
    /// Attack entries 6 and 14 add 0.1 and entry 10 adds 0.05, up to 0.25.
    /// </summary>
    internal float Giants_CreatureBash()
    {
        float ret = 0;

        if (GiantsAttackTalents[6])
        {
            ret += 0.1f;
        }
        if (GiantsAttackTalents[14])
        {
            ret += 0.1f;
        }
        if (GiantsAttackTalents[10])
        {
            ret += 0.05f;
        }


        return ret;
    }

    /// <summary>
    /// Reads Attack entry 17 and returns false for a null list.
    /// </summary>
    internal bool Giants_Enrage()
    {
        if (GiantsAttackTalents == null)
            return false;


        return (GiantsAttackTalents[17]);
    }

    /// <summary>
    /// Giants Fortification has no armor getter, so indices 1, 7 and 15 feed this one instead. Ten
    /// entries (0, 1, 2, 3, 5, 7, 8, 11, 13 and 15) add 0.05 each and entry 16 adds 0.1, up to 0.6.
    /// </summary>
    internal float Giants_BuildingLifePercent()
    {
        float ret = 0;

        if (GiantsFortificationTalents[0])
        {
            ret += 0.05f;
        }
        if (GiantsFortificationTalents[1])
        {
            ret += 0.05f;
        }
        if (GiantsFortificationTalents[2])
        {
            ret += 0.05f;
        }
        if (GiantsFortificationTalents[3])
        {
            ret += 0.05f;
        }
        if (GiantsFortificationTalents[5])
        {
            ret += 0.05f;
        }
        if (GiantsFortificationTalents[7])
        {
            ret += 0.05f;
        }
        if (GiantsFortificationTalents[8])
        {
            ret += 0.05f;
        }
        if (GiantsFortificationTalents[13])
        {
            ret += 0.05f;
        }
        if (GiantsFortificationTalents[11])
        {
            ret += 0.05f;
        }
        if (GiantsFortificationTalents[15])
        {
            ret += 0.05f;
        }
        if (GiantsFortificationTalents[16])
        {
            ret += 0.1f;
        }


        return ret;
    }

    /// <summary>
    /// Giants building cost reduction as a fraction, at most 0.25.
    /// </summary>
    internal float Giants_BuildingCost()
    {
        float ret = 0;

        // Indices 4 and 12 add 0.1 and index 9 adds 0.05; Giants_CreatureArmorPenetration uses the
        // same indices and weights on the Attack list.
        if (GiantsFortificationTalents[4])
        {
            ret += 0.1f;
        }
        if (GiantsFortificationTalents[12])
        {
            ret += 0.1f;
        }
        if (GiantsFortificationTalents[9])
        {
            ret += 0.05f;
        }


        return ret;
    }

    /// <summary>
    /// Fortification entries 6 and 14 add 0.1 and entry 10 adds 0.05, up to 0.25.
    /// </summary>
    internal float Giants_BuildingSpikes()
    {
        float ret = 0;

        if (GiantsFortificationTalents[6])
        {
            ret += 0.1f;
        }
        if (GiantsFortificationTalents[14])
        {
            ret += 0.1f;
        }
        if (GiantsFortificationTalents[10])
        {
            ret += 0.05f;
        }


        return ret;
    }

    /// <summary>
    /// Reads Fortification entry 17 and returns false for a null list.
    /// </summary>
    internal bool Giants_StormRage()
    {
        if (GiantsFortificationTalents == null)
            return false;


        return (GiantsFortificationTalents[17]);
    }

    /// <summary>
    /// Survival entries 0, 2, 3, 8, 13 and 16 add 0.05 each, up to 0.3.
    /// </summary>
    internal float Marsh_CreatureLifePercentage()
    {
        float ret = 0;

        if (MarshSurvivalTalents[0])
        {
            ret += 0.05f;
        }

        if (MarshSurvivalTalents[2])
        {
            ret += 0.05f;
        }

        if (MarshSurvivalTalents[3])
        {
            ret += 0.05f;
        }

        if (MarshSurvivalTalents[8])
        {
            ret += 0.05f;
        }

        if (MarshSurvivalTalents[13])
        {
            ret += 0.05f;
        }

        if (MarshSurvivalTalents[16])
        {
            ret += 0.05f;
        }

        return ret;
    }


    /// <summary>
    /// Survival entries 1, 7, 11 and 15 add 32 each and entry 5 adds 64, up to 192.
    /// </summary>
    internal int Marsh_CreatureLifeValue()
    {
        int ret = 0;

        if (MarshSurvivalTalents[1])
        {
            ret += 32;
        }
        if (MarshSurvivalTalents[5])
        {
            ret += 64;
        }
        if (MarshSurvivalTalents[7])
        {
            ret += 32;
        }
        if (MarshSurvivalTalents[11])
        {
            ret += 32;
        }
        if (MarshSurvivalTalents[15])
        {
            ret += 32;
        }

        return ret;
    }

    /// <summary>
    /// Entry 6 adds 0.04 and entries 10 and 14 add 0.08 each, up to 0.2. The larger step sits on 10
    /// here, not on 14 as in most three-index getters.
    /// </summary>
    internal float Marsh_DodgeChance()
    {
        float ret = 0;

        if (MarshSurvivalTalents[6])
        {
            ret += 0.04f;
        }
        if (MarshSurvivalTalents[10])
        {
            ret += 0.08f;
        }
        if (MarshSurvivalTalents[14])
        {
            ret += 0.08f;
        }

        return ret;
    }

    /// <summary>
    /// Survival entries 4 and 12 add 0.1 and entry 9 adds 0.05, up to 0.25.
    /// </summary>
    internal float Marsh_MoveSpeedBonus()
    {
        float ret = 0;

        if (MarshSurvivalTalents[4])
        {
            ret += 0.1f;
        }
        if (MarshSurvivalTalents[9])
        {
            ret += 0.05f;
        }
        if (MarshSurvivalTalents[12])
        {
            ret += 0.1f;
        }
 

        return ret;
    }

    /// <summary>
    /// Reads Survival entry 17 and returns false for a null list.
    /// </summary>
    internal bool Marsh_Harmony()
    {
        if (MarshSurvivalTalents == null)
            return false;


        return (MarshSurvivalTalents[17]);
    }

    /// <summary>
    /// Fortification entries 0, 2, 3, 5, 8, 11 and 13 add 0.05 each and entry 16 adds 0.1, up to
    /// 0.45.
    /// </summary>
    internal float Marsh_BuildingHpPercentage()
    {
        float ret = 0;

        if (MarshFortificationTalents[0])
        {
            ret += 0.05f;
        }
        if (MarshFortificationTalents[2])
        {
            ret += 0.05f;
        }
        if (MarshFortificationTalents[5])
        {
            ret += 0.05f;
        }
        if (MarshFortificationTalents[3])
        {
            ret += 0.05f;
        }
        if (MarshFortificationTalents[8])
        {
            ret += 0.05f;
        }
        if (MarshFortificationTalents[13])
        {
            ret += 0.05f;
        }
        if (MarshFortificationTalents[11])
        {
            ret += 0.05f;
        }
        if (MarshFortificationTalents[16])
        {
            ret += 0.1f;
        }

        return ret;
    }

    /// <summary>
    /// Fortification entries 1, 7 and 15 add 0.05 each, up to 0.15.
    /// </summary>
    internal float Marsh_BuildingArmor()
    {
        float ret = 0;

        if (MarshFortificationTalents[1])
        {
            ret += 0.05f;
        }
        if (MarshFortificationTalents[7])
        {
            ret += 0.05f;
        }
        if (MarshFortificationTalents[15])
        {
            ret += 0.05f;
        }

        return ret;
    }

    /// <summary>
    /// Fortification entries 4 and 9 add 0.04 and entry 12 adds 0.08, up to 0.16.
    /// </summary>
    internal float Marsh_BuildingSpawn()
    {
        float ret = 0;

        if (MarshFortificationTalents[4])
        {
            ret += 0.04f;
        }
        if (MarshFortificationTalents[9])
        {
            ret += 0.04f;
        }
        if (MarshFortificationTalents[12])
        {
            ret += 0.08f;
        }


        return ret;
    }

    /// <summary>
    /// Attack entries 0, 2, 8 and 13 add 0.05 and entries 3 and 16 add 0.1, up to 0.4.
    /// </summary>
    internal float Magma_CreatureDamagePercent()
    {
        float ret = 0;

        if (MagmaAttackTalents[0])
        {
            ret += 0.05f;
        }

        if (MagmaAttackTalents[2])
        {
            ret += 0.05f;
        }

        if (MagmaAttackTalents[3])
        {
            ret += 0.1f;
        }

        if (MagmaAttackTalents[8])
        {
            ret += 0.05f;
        }

        if (MagmaAttackTalents[13])
        {
            ret += 0.05f;
        }

        if (MagmaAttackTalents[16])
        {
            ret += 0.1f;
        }


        return ret;
    }

    /// <summary>
    /// Attack entries 1, 7, 11 and 15 add 0.05 and entry 5 adds 0.1, up to 0.3.
    /// </summary>
    internal float Magma_CriticalStrike()
    {
        float ret = 0;

        if (MagmaAttackTalents[1])
        {
            ret += 0.05f;
        }
        if (MagmaAttackTalents[5])
        {
            ret += 0.1f;
        }
        if (MagmaAttackTalents[7])
        {
            ret += 0.05f;
        }
        if (MagmaAttackTalents[11])
        {
            ret += 0.05f;
        }
        if (MagmaAttackTalents[15])
        {
            ret += 0.05f;
        }

        return ret;
    }

    /// <summary>
    /// Attack entries 4 and 9 add 0.35 and entry 12 adds 0.7, so all three set gives about 1.4, a
    /// value above 1.
    /// </summary>
    internal float Magma_Immolate()
    {
        float ret = 0;

        if (MagmaAttackTalents[4])
        {
            ret += 0.35f;
        }
        if (MagmaAttackTalents[9])
        {
            ret += 0.35f;
        }
        if (MagmaAttackTalents[12])
        {
            ret += 0.7f;
        }

        return ret;
    }

    /// <summary>
    /// Entry 6 adds 0.08 and entries 10 and 14 add 0.16 each, up to 0.4.
    /// </summary>
    internal float Magma_Ignite()
    {
        float ret = 0;

        if (MagmaAttackTalents[6])
        {
            ret += 0.08f;
        }
        if (MagmaAttackTalents[10])
        {
            ret += 0.16f;
        }
        if (MagmaAttackTalents[14])
        {
            ret += 0.16f;
        }

        return ret;
    }

    /// <summary>
    /// Returns 0.01 only when Attack entry 17 is set; with the other Magma Attack getters, all 18
    /// indices are covered once.
    /// </summary>
    internal float Magma_MoltenStrikes()
    {
        float ret = 0;

        if (MagmaAttackTalents[17])
        {
            ret += 0.01f;
        }
        

        return ret;
    }

    /// <summary>
    /// Fortification entries 0, 2, 3, 5, 8, 11 and 13 add 0.05 each and entry 16 adds 0.1, up to
    /// 0.45.
    /// </summary>
    internal float Magma_BuildingLifePercent()
    {
        float ret = 0;

        if (MagmaFortificationTalents[0])
        {
            ret += 0.05f;
        }
        if (MagmaFortificationTalents[2])
        {
            ret += 0.05f;
        }
        if (MagmaFortificationTalents[3])
        {
            ret += 0.05f;
        }
        if (MagmaFortificationTalents[5])
        {
            ret += 0.05f;
        }
        if (MagmaFortificationTalents[8])
        {
            ret += 0.05f;
        }
        if (MagmaFortificationTalents[11])
        {
            ret += 0.05f;
        }
        if (MagmaFortificationTalents[13])
        {
            ret += 0.05f;
        }
        if (MagmaFortificationTalents[16])
        {
            ret += 0.1f;
        }

        return ret;
    }

    /// <summary>
    /// Fortification entries 1, 7 and 15 add 0.05 each, up to 0.15.
    /// </summary>
    internal float Magma_BuildingArmorPercent()
    {
        float ret = 0;

        if (MagmaFortificationTalents[1])
        {
            ret += 0.05f;
        }
        if (MagmaFortificationTalents[7])
        {
            ret += 0.05f;
        }
        if (MagmaFortificationTalents[15])
        {
            ret += 0.05f;
        }

        return ret;
    }

    /// <summary>
    /// Fortification entries 4 and 9 add 0.05 and entry 12 adds 0.1, up to 0.2.
    /// </summary>
    internal float Magma_BuildingFireBallPercent()
    {
        float ret = 0;

        if (MagmaFortificationTalents[4])
        {
            ret += 0.05f;
        }
        if (MagmaFortificationTalents[9])
        {
            ret += 0.05f;
        }
        if (MagmaFortificationTalents[12])
        {
            ret += 0.1f;
        }

        return ret;
    }

    /// <summary>
    /// Fortification entries 6 and 10 add 0.06 and entry 14 adds 0.12, up to 0.24.
    /// </summary>
    internal float Magma_BuildingDOTSpikes()
    {
        float ret = 0;

        if (MagmaFortificationTalents[6])
        {
            ret += 0.06f;
        }
        if (MagmaFortificationTalents[10])
        {
            ret += 0.06f;
        }
        if (MagmaFortificationTalents[14])
        {
            ret += 0.12f;
        }

        return ret;
    }

    /// <summary>
    /// Returns 0.02 only when Fortification entry 17 is set.
    /// </summary>
    internal float Magma_RampantFlames()
    {
        float ret = 0;

        if (MagmaFortificationTalents[17])
        {
            ret += 0.02f;
        }   

        return ret;
    }

    /// <summary>
    /// Survival entries 0, 2, 3, 8, 13 and 16 add 0.05 each, up to 0.3.
    /// </summary>
    internal float Magma_CreatureLifePercent()
    {
        float ret = 0;

        if (MagmaSurvivalTalents[0])
        {
            ret += 0.05f;
        }
        if (MagmaSurvivalTalents[2])
        {
            ret += 0.05f;
        }
        if (MagmaSurvivalTalents[3])
        {
            ret += 0.05f;
        }
        if (MagmaSurvivalTalents[8])
        {
            ret += 0.05f;
        }
        if (MagmaSurvivalTalents[13])
        {
            ret += 0.05f;
        }
        if (MagmaSurvivalTalents[16])
        {
            ret += 0.05f;
        }

        return ret;
    }

    /// <summary>
    /// Survival entries 1, 7, 11 and 15 add 25 each and entry 5 adds 50, up to 150.
    /// </summary>
    internal int Magma_CreatureLifeValue()
    {
        int ret = 0;

        if (MagmaSurvivalTalents[1])
        {
            ret += 25;
        }
        if (MagmaSurvivalTalents[5])
        {
            ret += 50;
        }
        if (MagmaSurvivalTalents[7])
        {
            ret += 25;
        }
        if (MagmaSurvivalTalents[11])
        {
            ret += 25;
        }
        if (MagmaSurvivalTalents[15])
        {
            ret += 25;
        }

        return ret;
    }

    /// <summary>
    /// Survival entries 4 and 9 add 0.5 and entry 12 adds 1.0, up to 2.0.
    /// </summary>
    internal float Magma_BurningWillDamage()
    {
        float ret = 0;

        if (MagmaSurvivalTalents[4])
        {
            ret += 0.5f;
        }
        if (MagmaSurvivalTalents[9])
        {
            ret += 0.5f;
        }
        if (MagmaSurvivalTalents[12])
        {
            ret += 1.0f;
        }


        return ret;
    }

    /// <summary>
    /// Survival entries 6 and 10 add 0.01 and entry 14 adds 0.02, up to 0.04.
    /// </summary>
    internal float Magma_DOTBoost()
    {
        float ret = 0;

        if (MagmaSurvivalTalents[6])
        {
            ret += 0.01f;
        }
        if (MagmaSurvivalTalents[10])
        {
            ret += 0.01f;
        }
        if (MagmaSurvivalTalents[14])
        {
            ret += 0.02f;
        }


        return ret;
    }

    /// <summary>
    /// Returns 1.0 when Survival entry 17 is set, otherwise 0; it has no null check, so the list
    /// must exist.
    /// </summary>
    internal float Magma_MagmaGiantExplosionDamagePercent()
    {
        float ret = 0;

        if (MagmaSurvivalTalents[17])
        {
            ret += 1.0f;
        }

        return ret;
    }


    /// <summary>
    /// An int sum: Fortification entries 6 and 10 add 10 each and entry 14 adds 20, up to 40.
    /// </summary>
    internal int Marsh_BuildingRegen()
    {
        int ret = 0;

        if (MarshFortificationTalents[10])
        {
            ret += 10;
        }
        if (MarshFortificationTalents[14])
        {
            ret += 20;
        }
        if (MarshFortificationTalents[6])
        {
            ret += 10;
        }


        return ret;
    }

    /// <summary>
    /// Reads Fortification entry 17 and returns false for a null list; with the other Marsh
    /// Fortification getters, all 18 indices are covered once.
    /// </summary>
    internal bool Marsh_Regrowth()
    {
        if (MarshFortificationTalents == null)
            return false;


        return (MarshFortificationTalents[17]);
    }

    /// <summary>
    /// Attack entries 0, 2, 8 and 13 add 0.05 and entries 3 and 16 add 0.1, up to 0.4.
    /// </summary>
    internal float Marsh_CreatureDamagePercent()
    {
        float ret = 0;

        if (MarshAttackTalents[0])
        {
            ret += 0.05f;
        }

        if (MarshAttackTalents[2])
        {
            ret += 0.05f;
        }

        if (MarshAttackTalents[3])
        {
            ret += 0.1f;
        }

        if (MarshAttackTalents[8])
        {
            ret += 0.05f;
        }

        if (MarshAttackTalents[13])
        {
            ret += 0.05f;
        }

        if (MarshAttackTalents[16])
        {
            ret += 0.1f;
        }

        return ret;
    }


    /// <summary>
    /// Entry 6 adds 0.06 and entries 10 and 14 add 0.12 each, up to 0.3.
    /// </summary>
    internal float Marsh_CreatureDamageOverTime()
    {
        float ret = 0;

        if (MarshAttackTalents[6])
        {
            ret += 0.06f;
        }

        if (MarshAttackTalents[10])
        {
            ret += 0.12f;
        }

        if (MarshAttackTalents[14])
        {
            ret += 0.12f;
        }

        return ret;
    }

    /// <summary>
    /// Attack entries 4 and 12 add 0.1 and entry 9 adds 0.05, up to 0.25.
    /// </summary>
    internal float Marsh_CreatureAttackSpeed()
    {
        float ret = 0;

        if (MarshAttackTalents[4])
        {
            ret += 0.1f;
        }

        if (MarshAttackTalents[9])
        {
            ret += 0.05f;
        }

        if (MarshAttackTalents[12])
        {
            ret += 0.1f;
        }


        return ret;
    }

    /// <summary>
    /// Attack entries 1, 7, 11 and 15 add 0.05 and entry 5 adds 0.1, up to 0.3.
    /// </summary>
    internal float Marsh_CriticalStrike()
    {
        float ret = 0;

        if (MarshAttackTalents[1])
        {
            ret += 0.05f;
        }
        if (MarshAttackTalents[5])
        {
            ret += 0.1f;
        }
        if (MarshAttackTalents[7])
        {
            ret += 0.05f;
        }
        if (MarshAttackTalents[11])
        {
            ret += 0.05f;
        }
        if (MarshAttackTalents[15])
        {
            ret += 0.05f;
        }

        return ret;
    }

    /// <summary>
    /// Reads Attack entry 17 and returns false for a null list; with the four Marsh Attack getters
    /// above, all 18 indices are covered once.
    /// </summary>
    internal bool Marsh_Evolution()
    {
        if (MarshAttackTalents == null)
            return false;

        return (MarshAttackTalents[17]);
    }

    /// <summary>
    /// Shared by all five Get...TalentCost methods, which index it by a group's set-talent count.
    /// It has 54 entries, indices 0 to 53, and its values never decrease as the index grows:
    /// indices 18 to 23 hold 34, 29 to 36 hold 89, and 49 to 53 hold 375.
    /// </summary>
    public static int[] cost = new int[] { 1, 2, 2, 3, 3, 5, 5, 5, 8, 8, 8, 13, 13, 13, 21, 21, 21, 21, 34, 34, 34, 34, 34, 34, 55, 55, 55, 55, 55, 89, 89, 89, 89, 89, 89, 89, 89, 143, 143, 143, 143, 143, 143, 143, 232, 232, 232, 232, 232, 375, 375, 375, 375, 375 };
}
