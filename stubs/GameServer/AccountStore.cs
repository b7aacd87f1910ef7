// Stand-in for the game's ranked-play server (not rebuilt): the account store, kept in users.json, with reset mails written to mail.log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;

namespace GameServerStandIn
{
    public class AccountStore
    {
        class StoreFile
        {
            public List<UserData> users = new List<UserData>();
            public Dictionary<string, string> resetCodes = new Dictionary<string, string>();
        }

        readonly object gate = new object();
        readonly string storePath;
        readonly string mailPath;
        readonly StoreFile file;

        public AccountStore(string folder)
        {
            Directory.CreateDirectory(folder);
            storePath = Path.Combine(folder, "users.json");
            mailPath = Path.Combine(folder, "mail.log");
            file = File.Exists(storePath)
                ? JsonSerializer.Deserialize<StoreFile>(File.ReadAllText(storePath), Json.Options) ?? new StoreFile()
                : new StoreFile();
        }

        public UserData Create(UserData posted)
        {
            lock (gate)
            {
                if (Find(posted.email) != null)
                    return null;
                var user = new UserData
                {
                    id = file.users.Count == 0 ? 1 : file.users.Max(u => u.id) + 1,
                    email = posted.email.Trim(),
                    apsskwdigest9572 = posted.apsskwdigest9572,
                    creationTime = DateTime.UtcNow.ToString("o"),
                };
                CopyProgress(posted, user);
                file.users.Add(user);
                Save();
                return Answer(user);
            }
        }

        public UserData Login(string email, byte[] digest)
        {
            lock (gate)
            {
                UserData user = FindWithDigest(email, digest);
                return user == null ? null : Answer(user);
            }
        }

        public UserData Sync(UserData posted)
        {
            lock (gate)
            {
                UserData user = FindWithDigest(posted.email, posted.apsskwdigest9572);
                if (user == null)
                    return null;
                CopyProgress(posted, user);
                Save();
                return Answer(user);
            }
        }

        public bool StartReset(string email)
        {
            lock (gate)
            {
                UserData user = Find(email);
                if (user == null)
                    return false;
                string code = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6");
                file.resetCodes[Key(user.email)] = code;
                Save();
                string mail = $"Mail to {user.email}: your password reset code is {code}";
                Console.WriteLine(mail);
                File.AppendAllText(mailPath, mail + Environment.NewLine);
                return true;
            }
        }

        public UserData FinishReset(string email, string code, byte[] digest)
        {
            lock (gate)
            {
                UserData user = Find(email);
                if (user == null || digest == null || digest.Length == 0 || code == null
                    || !file.resetCodes.TryGetValue(Key(user.email), out string expected) || expected != code.Trim())
                    return null;
                file.resetCodes.Remove(Key(user.email));
                user.apsskwdigest9572 = digest;
                Save();
                return Answer(user);
            }
        }

        public OpponentsData FindOpponents(string email)
        {
            lock (gate)
            {
                UserData me = Find(email);
                if (me == null)
                    return null;
                List<UserData> near = file.users.Where(u => u != me)
                    .OrderBy(u => Math.Abs(u.rank_points - me.rank_points)).ThenBy(u => u.id)
                    .Take(3)
                    .OrderByDescending(u => u.rank_points).ThenBy(u => u.id)
                    .ToList();
                if (near.Count < 3)
                    return null;
                return new OpponentsData
                {
                    users = near.Select(u => Answer(u)).ToList(),
                    highestPoints = file.users.Max(u => u.rank_points),
                    yourPlace = 1 + file.users.Count(u => u.rank_points > me.rank_points),
                };
            }
        }

        public LeaderboardData TopTen()
        {
            lock (gate)
            {
                var board = new LeaderboardData();
                foreach (UserData user in file.users.OrderByDescending(u => u.rank_points).ThenBy(u => u.id).Take(10))
                    board.users.Add(Answer(user, showEmail: false));
                return board;
            }
        }

        public UserData RecordRanked(RankedGameData result)
        {
            lock (gate)
            {
                UserData attacker = FindWithDigest(result.attackerEmail, result.attackerDigest);
                if (attacker == null)
                    return null;
                bool won = result.pointDelta >= 0;
                attacker.rank_points = Math.Max(0, attacker.rank_points + result.pointDelta);
                CountRace(attacker, result.attackerRaceIndex, won);
                if (won) attacker.skilled_wins++; else attacker.skilled_losses++;

                UserData defender = Find(result.defenderEmail);
                if (defender != null && defender != attacker)
                {
                    if (won) defender.skilled_losses++; else defender.skilled_wins++;
                }
                Save();
                return Answer(attacker);
            }
        }

        static void CountRace(UserData user, int race, bool won)
        {
            switch (race)
            {
                case 0: if (won) user.marsh_ranked_wins++; else user.marsh_ranked_losses++; break;
                case 1: if (won) user.giants_ranked_wins++; else user.giants_ranked_losses++; break;
                case 2: if (won) user.magma_ranked_wins++; else user.magma_ranked_losses++; break;
                case 3: if (won) user.undead_ranked_wins++; else user.undead_ranked_losses++; break;
                case 4: if (won) user.mech_ranked_wins++; else user.mech_ranked_losses++; break;
            }
        }

        // Progress the client uploads; rank points and ranked records are changed only by rankedResult.
        static void CopyProgress(UserData from, UserData to)
        {
            if (!string.IsNullOrEmpty(from.name))
                to.name = from.name;
            to.gold = from.gold; to.gems = from.gems;
            to.gold_upgrade = from.gold_upgrade; to.lives_upgrade = from.lives_upgrade;
            to.marsh_unlocked = from.marsh_unlocked; to.giants_unlocked = from.giants_unlocked;
            to.magma_unlocked = from.magma_unlocked; to.undead_unlocked = from.undead_unlocked;
            to.mech_unlocked = from.mech_unlocked;
            to.marsh_attack = from.marsh_attack; to.marsh_fort = from.marsh_fort; to.marsh_survival = from.marsh_survival;
            to.giants_attack = from.giants_attack; to.giants_fort = from.giants_fort; to.giants_survival = from.giants_survival;
            to.magma_attack = from.magma_attack; to.magma_fort = from.magma_fort; to.magma_survival = from.magma_survival;
            to.undead_attack = from.undead_attack; to.undead_fort = from.undead_fort; to.undead_survival = from.undead_survival;
            to.mech_attack = from.mech_attack; to.mech_fort = from.mech_fort; to.mech_survival = from.mech_survival;
        }

        // What goes back on the wire: a copy without the password digest (and, on the leaderboard, without the email).
        static UserData Answer(UserData user, bool showEmail = true)
        {
            UserData copy = user.Copy();
            copy.apsskwdigest9572 = null;
            if (!showEmail)
                copy.email = "";
            return copy;
        }

        static string Key(string email) => (email ?? "").Trim().ToLowerInvariant();

        UserData Find(string email)
        {
            string key = Key(email);
            return key.Length == 0 ? null : file.users.FirstOrDefault(u => Key(u.email) == key);
        }

        UserData FindWithDigest(string email, byte[] digest)
        {
            UserData user = Find(email);
            bool match = user != null && digest != null && digest.Length > 0 && user.apsskwdigest9572 != null
                && CryptographicOperations.FixedTimeEquals(user.apsskwdigest9572, digest);
            return match ? user : null;
        }

        void Save()
        {
            string temp = storePath + ".tmp";
            File.WriteAllText(temp, JsonSerializer.Serialize(file, Json.FileOptions));
            File.Move(temp, storePath, true);
        }
    }
}
