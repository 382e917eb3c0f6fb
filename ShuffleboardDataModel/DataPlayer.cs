/*
 * Stores one player's name, id, roll, score and color as a protobuf contract. Identity counts as
 * complete once the id differs from the "notset" default and the name is non-empty. TryUpdate
 * fills the missing parts only until then, so later calls cannot overwrite a complete identity.
 * Score and roll change freely through their setters.
 */
using ProtoBuf;

namespace ShuffleboardDataModel
{
    [ProtoContract]
    public class DataPlayer
    {
        private const string notset = "notset";
        [ProtoMember(1)] public string displayname;
        [ProtoMember(2)] public string pid = notset;
        [ProtoMember(3)] public int roll;
        [ProtoMember(4)] public int points;
        [ProtoMember(5)] public DataColor c;

        public DataPlayer(string displayname, string pid, int roll, DataColor c)
        {
            TryUpdate(displayname, pid);
            this.roll = roll;
            this.c = c;
        }

        public DataPlayer()
        {
        }

        public bool PlayerInfoOk()
        {
            if (pid != null && !pid.Equals(notset) && displayname != null &&
                !displayname.Equals(""))
                return true;

            return false;
        }

        public bool TryUpdate(string displayname, string pid)
        {
            // Once both name and id are valid, any further update is refused and false is
            // returned.
            if (PlayerInfoOk()) return false;

            if (!(displayname == null) && !displayname.Equals(""))
                this.displayname = displayname;
            // A whitespace-only id is rejected, but a valid id is stored untrimmed; each field is
            // set on its own, so a name can arrive before the id.
            if (!(pid == null) && !pid.Trim().Equals(""))
                this.pid = pid;

            return true;
        }

        public int GetRoll()
        {
            return roll;
        }

        public void SetRoll(int value)
        {
            roll = value;
        }

        public DataColor GetColor()
        {
            return c;
        }

        public void AddPoints(int points)
        {
            this.points += points;
        }

        public void SetPoints(int points)
        {
            this.points = points;
        }

        public int GetPoints()
        {
            return points;
        }

        public string GetDisplayname()
        {
            if (displayname == null) return "?";
            return displayname;
        }

        public string GetPId()
        {
            return pid;
        }
    }
}
