// Stand-in for the game's ranked-play server (not rebuilt): the JSON shapes UserCom sends and JsonUtility parses, field for field.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GameServerStandIn
{
    public class UserData
    {
        public int id;
        public string email = "", name = "";
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public byte[] apsskwdigest9572;
        public string creationTime = "";
        public int gold, gems, gold_upgrade, lives_upgrade;
        public bool marsh_unlocked, giants_unlocked, magma_unlocked, undead_unlocked, mech_unlocked;
        public int marsh_attack, marsh_fort, marsh_survival;
        public int giants_attack, giants_fort, giants_survival;
        public int magma_attack, magma_fort, magma_survival;
        public int undead_attack, undead_fort, undead_survival;
        public int mech_attack, mech_fort, mech_survival;
        public int rank_points;
        public int marsh_ranked_wins, marsh_ranked_losses;
        public int giants_ranked_wins, giants_ranked_losses;
        public int magma_ranked_wins, magma_ranked_losses;
        public int undead_ranked_wins, undead_ranked_losses;
        public int mech_ranked_wins, mech_ranked_losses;
        public int skilled_wins, skilled_losses;

        public UserData Copy() => (UserData)MemberwiseClone();
    }

    public class ResetPassData
    {
        public string email, code;
        public byte[] apsskwdigest9572;
    }

    public class RankedGameData
    {
        public string attackerEmail, defenderEmail;
        public byte[] attackerDigest;
        public int pointDelta;
        public int attackerRaceIndex, defenderRaceIndex;
    }

    public class OpponentsData
    {
        public List<UserData> users = new List<UserData>();
        public int highestPoints, yourPlace;
    }

    public class LeaderboardData
    {
        public List<UserData> users = new List<UserData>();
    }

    public class ErrorData
    {
        public string error;
    }

    public static class Json
    {
        public static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            Converters = { new DigestConverter() },
        };

        // The store file keeps digests as base64; DigestConverter reads either form.
        public static readonly JsonSerializerOptions FileOptions = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
    }

    // Unity's JsonUtility writes a byte[] as an array of numbers; base64 is read too. Answers never carry a digest.
    public class DigestConverter : JsonConverter<byte[]>
    {
        public override byte[] Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.String)
                return reader.GetBytesFromBase64();
            if (reader.TokenType != JsonTokenType.StartArray)
                throw new JsonException("a digest must be an array of bytes");
            var bytes = new List<byte>();
            while (reader.Read() && reader.TokenType != JsonTokenType.EndArray)
                bytes.Add(reader.GetByte());
            return bytes.ToArray();
        }

        public override void Write(Utf8JsonWriter writer, byte[] value, JsonSerializerOptions options)
        {
            writer.WriteStartArray();
            foreach (byte b in value)
                writer.WriteNumberValue(b);
            writer.WriteEndArray();
        }
    }
}
