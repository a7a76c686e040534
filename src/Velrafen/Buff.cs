/*
 * Holds a timed effect built from a gift config entry. Its id, name, rate, duration and icon are
 * copied in. Its end time stays -1 until RefreshBuff starts or restarts it.
 */
namespace Velrafen
{
    public class Buff
    {
        int id;
        string name;
        float endTime;
        float rate;
        float duration;
        string icon;

        public bool isInvalid;

        public Buff(Game.Cfg.GiftEntry entry)
        {
            id = entry.ID;
            name = entry.Name;
            rate = entry.Value;
            duration = entry.Time;
            icon = entry.icon;
            endTime = -1;
        }

        public int Id
        {
            get => id;
            set => id = value;
        }

        public string Name
        {
            get => name;
            set => name = value;
        }

        public float EndTime
        {
            get => endTime;
            set => endTime = value;
        }

        public float Rate
        {
            get => rate;
            set => rate = value;
        }

        public float Duration
        {
            get => duration;
            set => duration = value;
        }

        public string Icon
        {
            get => icon;
            set => icon = value;
        }

        public void RefreshBuff(float curTime)
        {
            // The end time is measured from the given time, not added to the old end. For example,
            // curTime 10 with duration 5 gives an end time of 15. The call also clears isInvalid.
            endTime = curTime + duration;
            isInvalid = false;
        }
    }
}
