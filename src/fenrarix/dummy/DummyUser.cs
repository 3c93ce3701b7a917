/*
 * A user model extending FENRARIXUser with chips, gold, level and XP, play statistics, game
 * counters, account flags and sound settings. It is also an observer subject. The chip, gold,
 * level and XP setters call notifyObservers so attached observers refresh; the level setter also
 * posts "level" through FENRARIXObserverCenter. Static helpers turn plays and disconnects into a
 * rating percent and a frame number from 1 to 3. DummyUserCache maps each uid to a single
 * DummyUser instance.
 */
using System.Collections.Generic;
using ZalsaVia.Patterns;
using UnityEngine;
using fenrarix.observer;
using fenrarix.user;

namespace fenrarix.dummy
{
    public class DummyUser : FENRARIXUser, IDGTSubject
    {
        private DummyRoom m_room;
        private int m_currentChip;
        private int m_highestChip;
        private int m_gold;
        private int m_level;
        private int m_currentXP;
        private int m_requireXP;
        private int m_loginCount;
        private string m_latestLoginDateTime;
        private bool m_isOnline;
        private int m_playCount;
        private int m_disconnectCount;
        private int m_knock;
        private int m_knockColor;
        private int m_darkKnock;
        private int m_darkKnockColor;
        private int m_peeHua;
        private int m_peeSpeto;
        private int m_tingTem;
        private int m_tingDummy;
        private int m_tingNgo;
        private int m_daiNgo;
        private int m_wasFaakedSpeto;
        private int m_gebHua;
        private int m_gerdFaakSpeto;
        private bool m_isVIP;
        private bool m_isGM;
        private bool m_isPlayedAlphaTest;
        private string m_profileID;
        private int m_serverID;
        private GameAccountTypeID m_accountTypeID;
        private int m_monthlyDaysLeft;
        private bool m_isVideoAdsAvailable;

        private bool m_isMuteSoundBackground;
        private bool m_isMuteSoundEffect;
        private bool m_isVibrate;

		/// <summary>
		/// Observers are notified in the order they were added. Duplicates are allowed: an observer
		/// added twice is notified twice, and each Remove takes out only one entry.
		/// </summary>
		List<IDGTObserver> m_observers = new List<IDGTObserver>();

        public DummyUser(string uid, string name) : base(uid, name)
        {
        }

        /// <summary>
        /// With zero plays the rating is 100. Otherwise it is the floored share of plays that did
        /// not disconnect. For 3 plays and 1 disconnect, 2/3 × 100 = 66.67, which gives 66. Nothing
        /// clamps the result, so more disconnects than plays gives a negative number.
        /// </summary>
        public static int calculateRatingPercent(int playCount, int disconnectCount)
        {
            if (playCount == 0)
            {
                return 100;
            }
            float res = (float)(playCount - disconnectCount) / (float)playCount * 100.0f;
            return Mathf.FloorToInt(res);
        }
        public static int calculateRatingMCFrame(int playCount, int disconnectCount)
        {
            int ratingPercent = calculateRatingPercent(playCount, disconnectCount);
            // Below 50% gives frame 3, 50 to 79 gives 2, and 80 and above gives 1. For example, a
            // rating of 70 gives frame 2.
            return (ratingPercent < 50 ? 3 : (ratingPercent < 80 ? 2 : 1));
        }

        public DummyRoom room { get { return m_room; } set { m_room = value; } }
        public int currentChip { get { return m_currentChip; }
            // highestChip is raised before the clamp, so a negative value never becomes the
            // highest. The stored chip count is then raised to 0. Observers are notified on every
            // set, even when nothing changed.
            set {
                m_currentChip = value;
                if (m_currentChip > m_highestChip)
                		m_highestChip = m_currentChip;

                if (m_currentChip < 0)
                    m_currentChip = 0;

                notifyObservers();
            }
        }
        /// <summary>
        /// Unlike currentChip, this setter assigns directly and can lower the recorded highest.
        /// </summary>
        public int highestChip { get { return m_highestChip; } set { m_highestChip = value; notifyObservers(); } }
        public int gold { get { return m_gold; } set { m_gold = value; notifyObservers(); } }
        public int level { get { return m_level; } set { m_level = value; notifyObservers(); FENRARIXObserverCenter.notifyObserver(this, "level"); } }
        public int currentXP { get { return m_currentXP; } set { m_currentXP = value; notifyObservers(); } }
        public int requireXP { get { return m_requireXP; } set { m_requireXP = value; notifyObservers(); } }
        /// <summary>
        /// From here down the setters do not notify observers, so displays bound to this user won't
        /// refresh on these changes.
        /// </summary>
        public int loginCount { get { return m_loginCount; } set { m_loginCount = value; } }
        public string latestLoginDateTime { get { return m_latestLoginDateTime; } set { m_latestLoginDateTime = value; } }
        public bool isOnline { get { return m_isOnline; } set { m_isOnline = value; } }

        public int playCount { get { return m_playCount; } set { m_playCount = value; } }
        public int disconnectCount { get { return m_disconnectCount; } set { m_disconnectCount = value; } }
        public int knock { get { return m_knock; } set { m_knock = value; } }
        public int knockColor { get { return m_knockColor; } set { m_knockColor = value; } }
        public int darkKnock { get { return m_darkKnock; } set { m_darkKnock = value; } }
        public int darkKnockColor { get { return m_darkKnockColor; } set { m_darkKnockColor = value; } }
        public int peeHua { get { return m_peeHua; } set { m_peeHua = value; } }
        public int peeSpeto { get { return m_peeSpeto; } set { m_peeSpeto = value; } }
        public int tingTem { get { return m_tingTem; } set { m_tingTem = value; } }
        public int tingDummy { get { return m_tingDummy; } set { m_tingDummy = value; } }
        public int tingNgo { get { return m_tingNgo; } set { m_tingNgo = value; } }
        public int daiNgo { get { return m_daiNgo; } set { m_daiNgo = value; } }
        public int wasFaakedSpeto { get { return m_wasFaakedSpeto; } set { m_wasFaakedSpeto = value; } }
        public int gebHua { get { return m_gebHua; } set { m_gebHua = value; } }
        public int gerdFaakSpeto { get { return m_gerdFaakSpeto; } set { m_gerdFaakSpeto = value; } }

        public bool isVIP { get { return m_isVIP; } set { m_isVIP = value; } }
        public bool isGM { get { return m_isGM; } set { m_isGM = value; } }
        public bool isPlayedAlphaTest { get { return m_isPlayedAlphaTest; } set { m_isPlayedAlphaTest = value; } }

        public string profileID { get { return m_profileID; } set { m_profileID = value; } }

        public bool isMuteSoundBackground { get { return m_isMuteSoundBackground; } set { m_isMuteSoundBackground = value; } }
        public bool isMuteSoundEffect { get { return m_isMuteSoundEffect; } set { m_isMuteSoundEffect = value; } }
        public bool isVibrate { get { return m_isVibrate; } set { m_isVibrate = value; } }

		public int serverID { get { return m_serverID; } set { m_serverID = value; } }
		public GameAccountTypeID accountTypeID { get { return m_accountTypeID; } set { m_accountTypeID = value; } }
		public bool isVideoAdsAvailable { get { return m_isVideoAdsAvailable; } set { m_isVideoAdsAvailable = value; } }
        public int monthlyDaysLeft { get { return m_monthlyDaysLeft; } set { m_monthlyDaysLeft = value; } }
        /// <summary>
        /// True while any monthly days remain; it is derived from monthlyDaysLeft and has no setter
        /// of its own.
        /// </summary>
        public bool isAlreadyBuyMonthlyChipItem { get { return m_monthlyDaysLeft > 0; } }

        public void changeName(string name)
        {
            // Writes the base-class name; observers are not notified of the change.
            this.name = name;
        }

        public int getRatingPercent()
        {
            return calculateRatingPercent(m_playCount, m_disconnectCount);
        }
        public int getRatingMCFrame { get { return calculateRatingMCFrame(m_playCount, m_disconnectCount); } }

        public void checkDailyAbsorbChip()
        {
            // Only sends a request through GameState; this user's fields are not changed here.
            GameState.GetInstance().requestDailyAbsorbChip();
        }

        public void addObserver(IDGTObserver o)
        {
            m_observers.Add(o);
        }
        public void removeObserver(IDGTObserver o)
        {
            m_observers.Remove(o);
        }
        public void notifyObservers()
        {
            // Count is read again on each pass, so an observer added during notification is also
            // notified this round. An observer removed during notification can shift the list and
            // skip the next one.
            for (int i = 0; i < m_observers.Count; i++)
            {
                m_observers[i].notify(this);
            }
        }
    }

    /// <summary>
    /// A process-wide cache that keeps one DummyUser per uid, so every lookup of the same uid
    /// shares the same object and its observers.
    /// </summary>
    public class DummyUserCache
    {
        private Dictionary<string, DummyUser> m_dictUID_DummyUser;

        public DummyUserCache()
        {
            m_dictUID_DummyUser = new Dictionary<string, DummyUser>();
        }

        /// <summary>
        /// Created when the type is first used; GetInstance and Instance return this same object.
        /// </summary>
        private static readonly DummyUserCache instance = new DummyUserCache();
        public static DummyUserCache GetInstance()
        {
            return instance;
        }

        public static DummyUserCache Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The name is used only when the uid is first cached. A later call with a different name
        /// returns the existing user with its old name unchanged.
        /// </summary>
        public DummyUser getCachedDummyUser(string uid, string name)
        {
            DummyUser du = this.getDummyUser(uid);
            if (du == null)
            {
                du = new DummyUser(uid, name);
                this.cacheDummyUser(du);
            }
            return du;
        }

        private void cacheDummyUser(DummyUser dummyUser)
        {
            m_dictUID_DummyUser[dummyUser.uid] = dummyUser;
        }

        private DummyUser getDummyUser(string uid)
        {
            DummyUser du = null;
            // A null uid makes the Dictionary throw ArgumentNullException here.
            if (m_dictUID_DummyUser.ContainsKey(uid) == true)
            {
                du = m_dictUID_DummyUser[uid];
            }
            return du;
        }
    }
}
