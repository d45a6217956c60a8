using System;
using UnityEngine;

/// <summary>
/// Base player model that keeps every stat in memory fields and raises change notifications through
/// shared static events. Each accessor is virtual, so a subclass can swap the storage while callers
/// keep using the same methods.
/// </summary>
public abstract class Player {

    public const int LEVEL_5 = 5;
    public const int LEVEL_10 = 10;
    public const int LEVEL_15 = 15;
    public const int LEVEL_20 = 20;

    /// <summary>
    /// Key string kept apart from the persisted KEY_ constants below; nothing in this class reads
    /// or writes it.
    /// </summary>
    public static readonly string AD_EVERY_SPIN = "SpinAmount";

    /// <summary>
    /// PlayerPrefs key names used by PlayerMobile. Renaming any of them leaves previously saved
    /// values under the old key, so existing players would fall back to defaults.
    /// </summary>
    public const string KEY_EXPERIENCE = "EXPERIENCE";
    public const string KEY_CRYSTALS = "CRYSTALS";
    public const string KEY_MONETS = "MONETS";
    public const string KEY_LEVEL = "LEVEL";
    public const string KEY_NUM_BETS = "NUM_BETS";
    public const string KEY_NEXT_BONUS_TIME = "NEXT_BONUS_TIME";
    public const string KEY_TRIPLE_LEVEL_BONUS_TIME = "TRIPLE_LEVEL_BONUS_TIME";
    public const string KEY_DOUBLE_EARNINGS_TIME = "DOUBLE_EARNINGS_TIME";
    public const string KEY_DOUBLE_BONUSES_TIME = "DOUBLE_BONUSES_TIME";
    public const string KEY_TOTAL_BETS = "TOTAL_BETS";
    public const string KEY_TOTAL_WINS = "TOTAL_WINS";
    public const string KEY_EXTRA_WILD_COUNT = "EXTRA_WILD_COUNT";
    public const string KEY_EXTRA_SCATTER_COUNT = "EXTRA_SCATTER_COUNT";
    public const string KEY_EXTRA_BONUS_COUNT = "EXTRA_BONUS_COUNT";
    public const string KEY_FREE_SPINS_COUNT = "FREE_SPINS_COUNT";
    public const string KEY_LAST_BET = "LAST_BET";
    public const string KEY_PLAY_TIMES = "PLAY_TIMES";
    public const string KEY_BUY_TIMES = "BUY_TIMES";
    public const string KEY_LAST_BET_LINES = "LAST_BET_LINES";
    public const string KEY_FIRST_PAY_TIMER_EXPIRE = "FIRST_PAY_TIMER_EXPIRE";

    public const string KEY_BOOST_COUNTER = "BOOST_COUNTER";
    public const string KEY_WHEEL_PURCHASE_BONUS = "WHEEL_PURCHASE_BONUS";

    public Player m_player;

    /// <summary>
    /// Each of these time fields holds a moment in local time, set from DateTime.Now by the reset_
    /// methods.
    /// </summary>
    protected DateTime m_next_bonus_time;

    protected DateTime m_triple_level_bonus_expire_time;

    protected DateTime m_double_bonuses_expire_time;
    
    protected DateTime m_double_earnings_expire_time;
    
    /// <summary>
    /// Coins and experience are floats, so fractional amounts can build up until ceil_monets rounds
    /// them.
    /// </summary>
    protected float    m_monets;
    
    protected int m_crystals;    
    
    protected float    m_experience;
    
    protected int    m_wild_count;
    
    protected int    m_bonus_count;

    protected int    m_boost_counter;

    protected int    m_scatter_count;
    
    protected int    m_free_spins_count;
    
    protected float    m_last_bet;
    
    protected int    m_num_bets;
    
    protected int    m_play_times;

    protected int    m_buy_times;
    
    /// <summary>
    /// In-memory defaults. PlayerMobile ignores these fields: its line count falls back to
    /// GameData.max_lines for the current level, and its level comes from init.
    /// </summary>
    protected int  m_last_bet_lines = 1;
    
    protected int    m_level = 1;
    protected int    m_wheel_purchase_bonus;    

    /// <summary>
    /// Set only by reset_first_pay_timer in this base class. Until that runs, it stays at
    /// default(DateTime).
    /// </summary>
    protected DateTime m_first_purchase_timer;
    protected float m_total_bets;
    protected float m_total_wins;
    

    public delegate void EventInt( int level );
    /// <summary>
    /// The start flag defaults to false, so callers that only report a new count don't have to pass
    /// it.
    /// </summary>
    public delegate void EventIntBool( int count, bool start = false );
    public delegate void EventIntInt(int oldValue, int newValue);

    public delegate void EventExtraMark( EExtraMarkType markType, int count );
    
    public delegate void Event();
    
    public delegate void EventFloatFloat( float oldValue, float newValue );
    
    public delegate void EventPurchase( string sku );
    
    /// <summary>
    /// The events are static, so a handler subscribed once hears changes from any Player instance.
    /// Handlers are never removed here, which means subscribers must unsubscribe themselves.
    /// </summary>
    public static event EventInt onLevelUpdated;
    public static event EventInt onLinesCountUpdated;
    public static event EventIntBool onFreeSpinCountChanged;
    public static event EventExtraMark onExtraMarksCountChanged;
    public static event Event onPlayerStateChanged;
    public static event EventFloatFloat onPlayerExperienceChanged;
    public static event EventFloatFloat onPlayerMoneyChanged;
    public static event EventFloatFloat onPlayerBetChanged;
    public static event EventIntInt onCrystalsCountChanged;
    public static event Event onBoostChanged;
    
    public static event EventPurchase onPurchase;
    
    /// <summary>
    /// Each static raiser checks for null first, because invoking an event with no subscribers
    /// would throw NullReferenceException.
    /// </summary>
    public static void UpdateLevelEvent(int lvl)
    {
        if ( onLevelUpdated != null )
        {
            onLevelUpdated( lvl );
        }
    }
    
    public static void UpdateLinesCountEvent( int count )
    {
        if ( onLinesCountUpdated != null )
        {
            onLinesCountUpdated( count );
        }
    }
    
    public static void UpdateFreeSpinCountEvent( int count, bool start = false )
    {
        if ( onFreeSpinCountChanged != null )
        {
            onFreeSpinCountChanged( count, start );
        }
    }
    
    public static void ExtraMarksCountChangedEvent( EExtraMarkType markType, int count )
    {
        if ( onExtraMarksCountChanged != null )
        {
            onExtraMarksCountChanged( markType, count );
        }
    }
    
    public static void PlayerStateChanged()
    {
        if ( onPlayerStateChanged != null )
        {
            onPlayerStateChanged();
        }
    }

    public static void CrystalsCountChanged(int oldValue, int newValue)
    {
        if (onCrystalsCountChanged != null)
        {
            onCrystalsCountChanged(oldValue, newValue);
        }
    }
    
    public static void BoostChanged()
    {
        if (onBoostChanged != null)
        {
            onBoostChanged();
        }
    }
    
    public static void PurchaseEvent( string sku )
    {
        if ( onPurchase != null )
        {
            onPurchase( sku );
        }
    }
    
    public static void ExperienceChanged( float oldValue, float newValue )
    {
        if ( onPlayerExperienceChanged != null )
        {
            onPlayerExperienceChanged( oldValue, newValue );
        }
    }
    
    public static void MoneyChanged( float oldValue, float newValue )
    {
        if ( onPlayerMoneyChanged != null )
        {
            onPlayerMoneyChanged( oldValue, newValue );
        }
    }
    
    public static void BetChanged( float oldValue, float newValue )
    {
        if ( onPlayerBetChanged != null )
        {
            onPlayerBetChanged( oldValue, newValue );
        }
    }
    
    public virtual void set_last_bet_lines( int lines )
    {
        m_last_bet_lines = lines;
    }
    
    public virtual int get_last_bet_lines()
    {
        return m_last_bet_lines;
    }

    /// <summary>
    /// Loads nothing and invokes the callback at once with null sender and null args. PlayerMobile
    /// overrides this to seed its saved defaults first.
    /// </summary>
    public virtual void init( EventHandler callback )
    {
        callback(null, null);
    }

    /// <summary>
    /// Writes the starting defaults into PlayerPrefs: 5000 coins, level 1, and zeroed counters.
    /// Crystals, timers other than the bonus timer, line count, buy count and totals are left as
    /// they are.
    /// </summary>
    private void reset()
    {
        PlayerPrefs.SetFloat( KEY_EXPERIENCE, 0.0f );
        PlayerPrefs.SetFloat( KEY_MONETS, 5000.0f );
        PlayerPrefs.SetInt( KEY_LEVEL, 1 );
        PlayerPrefs.SetInt( KEY_NUM_BETS, 0 );
        PlayerPrefs.SetInt( KEY_EXTRA_WILD_COUNT, 0 );
        PlayerPrefs.SetInt( KEY_EXTRA_BONUS_COUNT, 0 );
        PlayerPrefs.SetInt( KEY_EXTRA_SCATTER_COUNT, 0 );
        PlayerPrefs.SetInt( KEY_FREE_SPINS_COUNT, 0 );
        // This call is virtual, so for a PlayerMobile it also stores the key and starts the bonus
        // timer. The final Save then flushes everything together.
        reset_next_bonus_time();
        PlayerPrefs.SetFloat( KEY_LAST_BET, GameData.min_bet( 1 ) );
        PlayerPrefs.SetInt( KEY_PLAY_TIMES, 0 );
        PlayerPrefs.Save();
    }
    
    public virtual int get_boost_counter()
    {
        return m_boost_counter;
    }

    public virtual void set_boost_counter( int value )
    {
        m_boost_counter = value;
    }

    public virtual int get_crystals_count() {
        return m_crystals;
    }

    public virtual void update_crystals_count(int value)
    {
        m_crystals += value;
    }

    public virtual DateTime get_next_bonus_time()
    {
        return m_next_bonus_time;        
    }

    /// <summary>
    /// Returns true while the stored moment is still in the future. For example, a boost set 2
    /// hours ahead gives about 7200 seconds, which is greater than 0, so the result is true.
    /// PlayerMobile's override compares with &lt;= 0 instead.
    /// </summary>
    public virtual bool get_if_triple_level_bonus_expire()
    {
        return ( m_triple_level_bonus_expire_time - DateTime.Now ).TotalSeconds > 0;        
    }
    
    public virtual bool get_if_double_earnings_expire()
    {
        return ( m_double_earnings_expire_time - DateTime.Now ).TotalSeconds > 0;        
    }
    
    public virtual bool get_if_double_bonuses_expire()
    {
        return ( m_double_bonuses_expire_time - DateTime.Now ).TotalSeconds > 0;        
    }

    public virtual DateTime get_next_triple_level_bonus_time()
    {
        return m_triple_level_bonus_expire_time;        
    }

    public virtual DateTime get_next_double_earnings_time()
    {
        return m_double_earnings_expire_time;        
    }
    
    public virtual DateTime get_next_double_bonuses_time()
    {
        return m_double_bonuses_expire_time;        
    }

    /// <summary>
    /// When init is true the expiry is set to now, so the boost counts as already elapsed.
    /// Otherwise it runs for the GameData hour constant from this moment.
    /// </summary>
    public virtual void reset_triple_level_bonus_time( bool init )
    {
        m_triple_level_bonus_expire_time = init ? DateTime.Now : DateTime.Now.AddHours( GameData.TRIPLE_LEVEL_BOUNUS_HOURS );        
    }
    
    public virtual void reset_double_bonuses_time( bool init )
    {
        m_double_bonuses_expire_time = init ? DateTime.Now : DateTime.Now.AddHours( GameData.DOUBLE_BONUSES_HOURS );        
    }

    public virtual void reset_double_earnings_time(bool init)
    {
        m_double_earnings_expire_time = init ? DateTime.Now : DateTime.Now.AddHours( GameData.DOUBLE_EARNINGS_HOURS );        
    }

    /// <summary>
    /// The next bonus time is always measured from the current moment, not from the previous bonus
    /// time.
    /// </summary>
    public virtual void reset_next_bonus_time()
    {
        m_next_bonus_time = DateTime.Now.AddHours( GameData.BONUS_HOURS );        
    }

    /// <summary>
    /// Adds the value, which may be negative to spend coins. There is no lower bound, and the new
    /// balance is returned.
    /// </summary>
    public virtual float update_monets( float value ) {
        m_monets += value;
        return m_monets;
    }

    public virtual void buy(string pack_name)
    {
    }
    
    public virtual float get_monets() {
        return m_monets;
    }

    /// <summary>
    /// Rounds a fractional balance up, for example 12.3 to 13. No event is raised.
    /// </summary>
    public virtual void ceil_monets() {
        m_monets = Mathf.Ceil( m_monets );
    }

    public virtual float update_experience( float value ) {
        m_experience += value;
        return m_experience;
    }

    public virtual float get_experience() {
        return m_experience;
    }

    /// <summary>
    /// Experience is stored relative to the current level, so the total adds the amount GameData
    /// assigns to that level. For example, 40 stored plus 300 for level 3 gives 340.
    /// </summary>
    public virtual float get_total_expirience() {
        return m_experience + GameData.experience_on_level( get_level() );
    }

    /// <summary>
    /// Increments by exactly one and notifies listeners with the new level.
    /// </summary>
    public virtual int update_level() {
        m_level++;
        UpdateLevelEvent( m_level );
        return m_level;
    }

    public virtual int get_level()
    {
        return m_level;
    }

    public virtual int get_extra_wild_count()
    {
        return m_wild_count;
    }

    /// <summary>
    /// Unlike the mobile override, which goes through ExtraMarksCountChangedEvent, this checks and
    /// invokes the event directly. Listeners receive the new total, not the delta.
    /// </summary>
    internal virtual int update_extra_wild_count( int count )
    {
        m_wild_count += count;
        if ( onExtraMarksCountChanged != null )
        {
            onExtraMarksCountChanged( EExtraMarkType.wild, m_wild_count );
        }
        return m_wild_count;
    }

    public virtual int get_extra_bonus_count()
    {
        return m_bonus_count;
    }
    
    internal virtual int update_extra_bonus_count( int count )
    {
        m_bonus_count += count;
        if ( onExtraMarksCountChanged != null )
        {
            onExtraMarksCountChanged( EExtraMarkType.bonus, m_bonus_count );
        }
        return m_bonus_count;
    }

    public virtual int get_extra_scatter_count()
    {
        return m_scatter_count;
    }
    
    internal virtual int update_extra_scatter_count( int count )
    {
        m_scatter_count += count;
        if ( onExtraMarksCountChanged != null )
        {
            onExtraMarksCountChanged( EExtraMarkType.scatter, m_scatter_count );
        }
        return m_scatter_count;
    }

    public virtual int get_free_spins_count()
    {
        return m_free_spins_count;
    }
    
    /// <summary>
    /// The start flag is ignored and no event fires. Only PlayerMobile's override notifies
    /// listeners.
    /// </summary>
    internal virtual void set_free_spins_count( int count, bool start = false )
    {
        m_free_spins_count = count;
    }

    public virtual float get_last_bet()
    {
        return m_last_bet;
    }

    public virtual void set_last_bet(float bet)
    {
        m_last_bet = bet;
    }

    public virtual int num_bets() {
        return m_num_bets;
    }
    
    public virtual int update_num_bets( int value ) {
        m_num_bets += value;
        return m_num_bets;
    }

    public virtual int play_times()
    {
        return m_play_times;
    }

    public virtual int buy_times()
    {
        return m_buy_times;
    }
    
    /// <summary>
    /// Prefix-style compound assignment returns the already incremented value.
    /// </summary>
    public virtual int update_play_times()
    {
        return m_play_times += 1;
    }

    internal virtual float get_bonus_coins()
    {
        return GameData.museum_bonus();
    }

    internal virtual int get_wheel_purchase_bonus()
    {
        return m_wheel_purchase_bonus;
    }
    
    internal virtual void set_wheel_purchase_bonus( int value )
    {
        m_wheel_purchase_bonus = value;
    }
    
    internal virtual DateTime get_first_pay_timer()
    {        
        return m_first_purchase_timer;
    }

    /// <summary>
    /// Moves the timer to a moment in the past by the configured minutes, so the first-pay window
    /// reads as finished.
    /// </summary>
    internal virtual void reset_first_pay_timer()
    {
        m_first_purchase_timer = DateTime.Now.AddMinutes( -GameData.FIRST_PAY_TIMER_MINUTES );
    }

    internal virtual float get_total_bets()
    {
        return m_total_bets;
    }

    internal virtual void update_total_bets( float value )
    {
        m_total_bets += value;
    }
    
    internal virtual float get_total_wins()
    {
        return m_total_wins;
    }

    internal virtual void update_total_wins( float value )
    {
        m_total_wins += value;
    }
}

/// <summary>
/// Player backed by PlayerPrefs. Every getter reads from storage and every setter writes and saves
/// immediately, so values survive restarts and the base fields stay unused.
/// </summary>
public class PlayerMobile : Player {

    /// <summary>
    /// Seeds only the keys that are missing, so existing progress is kept. A full Save runs before
    /// the callback, so the callback can rely on every key existing.
    /// </summary>
    public override void init(EventHandler callback) {

        if( !PlayerPrefs.HasKey( KEY_EXPERIENCE) ) {
            PlayerPrefs.SetFloat( KEY_EXPERIENCE, 0.0f );
        }
        
        if( !PlayerPrefs.HasKey( KEY_MONETS ) ) {
            PlayerPrefs.SetFloat( KEY_MONETS, 5000.0f );
        }
        
        // get_level returns 0 both when the key is missing and when 0 was stored, so either case
        // is repaired to level 1. Listeners are told about it.
        if( !PlayerPrefs.HasKey( KEY_LEVEL ) || get_level() == 0 ) {
            PlayerPrefs.SetInt( KEY_LEVEL, 1 );
            UpdateLevelEvent( 1 );            
        }
        
        if( !PlayerPrefs.HasKey( KEY_NUM_BETS ) ) {
            PlayerPrefs.SetInt( KEY_NUM_BETS, 0 );
        }
        
        // These time seeds go through the reset_ methods. That writes the key, saves, and starts
        // the matching TimerManager timer as a side effect during init.
        if ( !PlayerPrefs.HasKey( KEY_NEXT_BONUS_TIME ) )
        {
            reset_next_bonus_time();
        }
        
        // With init true, the boost expiry is set to now, so a fresh player starts with the boost
        // not running.
        if ( !PlayerPrefs.HasKey( KEY_TRIPLE_LEVEL_BONUS_TIME ) )
        {
            reset_triple_level_bonus_time( true );
        }
        
        if ( !PlayerPrefs.HasKey( KEY_DOUBLE_BONUSES_TIME ) )
        {
            reset_double_bonuses_time( true );
        }
        
        if ( !PlayerPrefs.HasKey( KEY_DOUBLE_EARNINGS_TIME ) )
        {
            reset_double_earnings_time( true );
        }
        
        if (!PlayerPrefs.HasKey( KEY_EXTRA_WILD_COUNT ) )
        {
            PlayerPrefs.SetInt( KEY_EXTRA_WILD_COUNT, 0 );
        }

        if (!PlayerPrefs.HasKey( KEY_EXTRA_SCATTER_COUNT ) )
        {
            PlayerPrefs.SetInt( KEY_EXTRA_SCATTER_COUNT, 0 );
        }

        if (!PlayerPrefs.HasKey( KEY_EXTRA_BONUS_COUNT ) )
        {
            PlayerPrefs.SetInt( KEY_EXTRA_BONUS_COUNT, 0 );
        }
        
        if ( !PlayerPrefs.HasKey( KEY_FREE_SPINS_COUNT ) )
        {
            PlayerPrefs.SetInt( KEY_FREE_SPINS_COUNT, 0 );
        }
        
        if( !PlayerPrefs.HasKey( KEY_LAST_BET ) ) {
            PlayerPrefs.SetFloat( KEY_LAST_BET, GameData.min_bet( 1 ) );
        }
        
        if( !PlayerPrefs.HasKey( KEY_PLAY_TIMES ) ) {
            PlayerPrefs.SetInt( KEY_PLAY_TIMES, 0 );
        }

        if (!PlayerPrefs.HasKey(KEY_CRYSTALS))
        {
            // New players start with 10 crystals. Existing ones keep their stored count.
            PlayerPrefs.SetInt(KEY_CRYSTALS, 10);
        }
        
        PlayerPrefs.Save();
        
        // Unlike the base init, this checks the callback for null, so passing null is accepted
        // here.
        if( callback != null )
        {
            callback(null, null);            
        }
    }

    /// <summary>
    /// Defaults to 0 when the key has never been written.
    /// </summary>
    public override int get_boost_counter()
    {
        return PlayerPrefs.GetInt(KEY_BOOST_COUNTER, 0);
    }

    /// <summary>
    /// Saves before raising BoostChanged, so handlers that read get_boost_counter see the new
    /// value.
    /// </summary>
    public override void set_boost_counter( int value )
    {
        PlayerPrefs.SetInt(KEY_BOOST_COUNTER, value);
        PlayerPrefs.Save();
        
        BoostChanged();
    }

    public override int get_crystals_count() {
        return PlayerPrefs.GetInt(KEY_CRYSTALS, 0);
    }
    
    /// <summary>
    /// Derives the new count from the stored one. For example, 10 stored and a value of -3 stores
    /// 7, then raises CrystalsCountChanged(10, 7) and a general state change. There is no lower
    /// bound.
    /// </summary>
    public override void update_crystals_count(int value) {
        var oldValue = get_crystals_count();
        var newValue = oldValue + value;
        PlayerPrefs.SetInt( KEY_CRYSTALS, newValue );
        PlayerPrefs.Save();
        
        CrystalsCountChanged(oldValue, newValue);
        PlayerStateChanged();
    }

    /// <summary>
    /// Captures the old value before writing. On the very first call that old value is the
    /// level-based default from get_last_bet_lines.
    /// </summary>
    public override void set_last_bet_lines( int lines )
    {
        var oldValue = get_last_bet_lines();
        PlayerPrefs.SetInt( KEY_LAST_BET_LINES, lines );
        PlayerPrefs.Save();

        // The lines event fires only on a real change. Writing the same count again saves but
        // stays silent.
        if ( oldValue != lines )
        {
            UpdateLinesCountEvent( lines );            
        }
    }

    public override int get_last_bet_lines()
    {
        // When nothing is stored yet, the default is the maximum lines GameData allows for the
        // current level, so it follows level-ups until a value is saved.
        return PlayerPrefs.GetInt( KEY_LAST_BET_LINES, GameData.max_lines(get_level()) );
    }

    /// <summary>
    /// Times are stored as the DateTime.ToBinary long written as a string. They are read back with
    /// Convert.ToInt64 and FromBinary, which relies on init or reset_next_bonus_time having written
    /// the key.
    /// </summary>
    public override DateTime get_next_bonus_time()
    {
        return DateTime.FromBinary(Convert.ToInt64( PlayerPrefs.GetString( KEY_NEXT_BONUS_TIME ) ));        
    }

    /// <summary>
    /// Returns true once the stored moment is at or before now. For a boost stored 2 hours ahead,
    /// the difference is positive, so the result is false until it passes. This is the opposite
    /// comparison to the base class.
    /// </summary>
    public override bool get_if_triple_level_bonus_expire()
    {
        return ( DateTime.FromBinary(Convert.ToInt64( PlayerPrefs.GetString( KEY_TRIPLE_LEVEL_BONUS_TIME ) )) - DateTime.Now ).TotalSeconds <= 0;
    }
    
    public override bool get_if_double_earnings_expire()
    {
        return ( DateTime.FromBinary(Convert.ToInt64( PlayerPrefs.GetString( KEY_DOUBLE_EARNINGS_TIME ) )) - DateTime.Now ).TotalSeconds <= 0;
    }
    
    public override bool get_if_double_bonuses_expire()
    {
        return ( DateTime.FromBinary(Convert.ToInt64( PlayerPrefs.GetString( KEY_DOUBLE_BONUSES_TIME ) )) - DateTime.Now ).TotalSeconds <= 0;
    }

    public override DateTime get_next_triple_level_bonus_time()
    {
        return DateTime.FromBinary( Convert.ToInt64( PlayerPrefs.GetString( KEY_TRIPLE_LEVEL_BONUS_TIME ) ) );
    }

    public override DateTime get_next_double_earnings_time()
    {
        return DateTime.FromBinary( Convert.ToInt64( PlayerPrefs.GetString( KEY_DOUBLE_EARNINGS_TIME) ) );
    }
    
    public override DateTime get_next_double_bonuses_time()
    {
        return DateTime.FromBinary( Convert.ToInt64( PlayerPrefs.GetString( KEY_DOUBLE_BONUSES_TIME ) ) );
    }

    /// <summary>
    /// Stores the next bonus moment, saves, and then starts the bonus timer, so the timer reads the
    /// fresh key.
    /// </summary>
    public override void reset_next_bonus_time() {
        PlayerPrefs.SetString( KEY_NEXT_BONUS_TIME, DateTime.Now.AddHours( GameData.BONUS_HOURS ).ToBinary().ToString() );
        PlayerPrefs.Save();
        
        TimerManager.TimerStart( ETimer.bonus );
    }

    public override void reset_triple_level_bonus_time( bool init )
    {                
        // Both branches store the ToBinary form, so the getters above can decode it the same way.
        PlayerPrefs.SetString( KEY_TRIPLE_LEVEL_BONUS_TIME, init ? DateTime.Now.ToBinary().ToString() : DateTime.Now.AddHours( GameData.TRIPLE_LEVEL_BOUNUS_HOURS ).ToBinary().ToString() );        
        PlayerPrefs.Save();
        
        TimerManager.TimerStart( ETimer.triple_level_bonus );
    }
    
    public override void reset_double_bonuses_time( bool init )
    {                
        PlayerPrefs.SetString( KEY_DOUBLE_BONUSES_TIME, init ? DateTime.Now.ToBinary().ToString() : DateTime.Now.AddHours( GameData.DOUBLE_BONUSES_HOURS ).ToBinary().ToString() );        
        PlayerPrefs.Save();

        TimerManager.TimerStart( ETimer.double_bonuses );
    }

    public override void reset_double_earnings_time( bool init )
    {
        PlayerPrefs.SetString( KEY_DOUBLE_EARNINGS_TIME, init ? DateTime.Now.ToBinary().ToString() : DateTime.Now.AddHours( GameData.DOUBLE_EARNINGS_HOURS ).ToBinary().ToString() );
        PlayerPrefs.Save();
        
        TimerManager.TimerStart( ETimer.double_earnings );
    }

    /// <summary>
    /// The purchase is handed to the price manager first. Only after that is the buy count
    /// increased and saved, then listeners are notified with the pack name.
    /// </summary>
    public override void buy(string pack_name)
    {
        GameConfData.Instance.m_priceManager.BuyProccess(pack_name);
        
        // The count defaults to 0, so the first purchase stores 1.
        var buyTimes = PlayerPrefs.GetInt( KEY_BUY_TIMES, 0 );
        PlayerPrefs.SetInt( KEY_BUY_TIMES, buyTimes + 1 );
        PlayerPrefs.Save();
        
        PurchaseEvent(pack_name);
        PlayerStateChanged();
    }

    /// <summary>
    /// Reads the stored balance, adds the value and saves. For example, 5000 with -250 stores 4750.
    /// </summary>
    public override float update_monets( float value ) {
        
        var coins = PlayerPrefs.GetFloat( KEY_MONETS );
        var updatedCoins = coins + value;
        PlayerPrefs.SetFloat( KEY_MONETS, updatedCoins );
        PlayerPrefs.Save();
        
        // The general state change fires before MoneyChanged. Both run after Save, so handlers see
        // the persisted balance.
        PlayerStateChanged();
        MoneyChanged(coins, updatedCoins);
        
        return updatedCoins;
    }

    public override float get_monets() {
        return PlayerPrefs.GetFloat( KEY_MONETS );
    }

    /// <summary>
    /// Rounds the stored balance up and saves it, without raising any event.
    /// </summary>
    public override void ceil_monets() {
        
        float ceilMonets = Mathf.Ceil( PlayerPrefs.GetFloat( KEY_MONETS ) );
        PlayerPrefs.SetFloat( KEY_MONETS, ceilMonets );
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Saves before raising ExperienceChanged, so handlers reading get_experience get the updated
    /// amount. For example, 120 plus 30 reports (120, 150).
    /// </summary>
    public override float update_experience( float value ) {
        var exp = PlayerPrefs.GetFloat( KEY_EXPERIENCE );
        var updatedExp = exp + value;
        PlayerPrefs.SetFloat( KEY_EXPERIENCE,  updatedExp );
        PlayerPrefs.Save();

        ExperienceChanged(exp, updatedExp);
        
        return updatedExp;
    }

    public override float get_experience() {
        return PlayerPrefs.GetFloat( KEY_EXPERIENCE );
    }

    public override float get_total_expirience() {
        return get_experience() + GameData.experience_on_level( get_level() );
    }

    /// <summary>
    /// Reads the stored level and adds one. For example, 4 becomes 5, which is saved and then sent
    /// to level listeners. Nothing here caps the level.
    /// </summary>
    public override int update_level() {
        int level = PlayerPrefs.GetInt( KEY_LEVEL ) + 1;
        PlayerPrefs.SetInt( KEY_LEVEL, level );
        PlayerPrefs.Save();

        UpdateLevelEvent( level );
        return level;
    }
    
    public override int get_level() {
        return PlayerPrefs.GetInt( KEY_LEVEL );
    }

    public override int get_extra_wild_count()
    {
        return PlayerPrefs.GetInt( KEY_EXTRA_WILD_COUNT );
    }
    
    public override int get_extra_bonus_count()
    {
        return PlayerPrefs.GetInt( KEY_EXTRA_BONUS_COUNT );
    }
    
    public override int get_extra_scatter_count()
    {
        return PlayerPrefs.GetInt( KEY_EXTRA_SCATTER_COUNT );
    }
    
    public override int get_free_spins_count()
    {
        return PlayerPrefs.GetInt( KEY_FREE_SPINS_COUNT );
    }

    /// <summary>
    /// Each extra-mark update is a read, add, save, notify sequence. Listeners receive the new
    /// total, and a negative count lowers it.
    /// </summary>
    internal override int update_extra_wild_count( int count )
    {
        var wildCount = get_extra_wild_count();
        wildCount += count;
        PlayerPrefs.SetInt( KEY_EXTRA_WILD_COUNT, wildCount );
        PlayerPrefs.Save();
        ExtraMarksCountChangedEvent( EExtraMarkType.wild, wildCount );
        return wildCount;        
    }

    internal override int update_extra_scatter_count( int count )
    {
        var scatterCount = get_extra_scatter_count();
        scatterCount += count;
        PlayerPrefs.SetInt( KEY_EXTRA_SCATTER_COUNT, scatterCount );
        PlayerPrefs.Save();        
        ExtraMarksCountChangedEvent( EExtraMarkType.scatter, scatterCount );
        return scatterCount;        
    }
    
    internal override int update_extra_bonus_count( int count )
    {
        var bonusCount = get_extra_bonus_count();
        bonusCount += count;                
        PlayerPrefs.SetInt( KEY_EXTRA_BONUS_COUNT, bonusCount );
        PlayerPrefs.Save();
        ExtraMarksCountChangedEvent( EExtraMarkType.bonus, bonusCount );
        return bonusCount;        
    }
    
    /// <summary>
    /// The count is replaced, not added to. The start flag is passed through to listeners
    /// unchanged.
    /// </summary>
    internal override void set_free_spins_count( int count, bool start = false )
    {
        PlayerPrefs.SetInt( KEY_FREE_SPINS_COUNT, count );
        PlayerPrefs.Save();
        UpdateFreeSpinCountEvent( count, start );        
    }
            
    public override float get_last_bet()
    {
        return PlayerPrefs.GetFloat( KEY_LAST_BET ); 
    }
    
    /// <summary>
    /// Reads the previous bet before overwriting it, so BetChanged can report both the old and the
    /// new value.
    /// </summary>
    public override void set_last_bet( float bet )
    {
        var oldValue = get_last_bet();
                
        PlayerPrefs.SetFloat( KEY_LAST_BET, bet );
        PlayerPrefs.Save();
        
        BetChanged(oldValue, bet);
    }

    public override int num_bets() {
        return PlayerPrefs.GetInt( KEY_NUM_BETS );
    }

    /// <summary>
    /// Adds the value to the stored count, saves, and returns the new total. No event is raised.
    /// </summary>
    public override int update_num_bets( int value ) {
        int num_bets = PlayerPrefs.GetInt( KEY_NUM_BETS ) + value;
        PlayerPrefs.SetInt( KEY_NUM_BETS, num_bets );
        PlayerPrefs.Save();
        
        return num_bets;
    }

    public override int play_times() {
        return PlayerPrefs.GetInt( KEY_PLAY_TIMES );
    }

    public override int buy_times() {
        return PlayerPrefs.GetInt( KEY_BUY_TIMES, 0 );
    }
    
    public override int update_play_times() {
        int playTimes = play_times() + 1;
        PlayerPrefs.SetInt( KEY_PLAY_TIMES, playTimes );
        PlayerPrefs.Save();
        
        return playTimes;
    }

    internal override float get_bonus_coins()
    {
        return GameData.museum_bonus();
    }

    internal override int get_wheel_purchase_bonus()
    {
        return PlayerPrefs.GetInt( KEY_WHEEL_PURCHASE_BONUS, 0 );
    }
    
    internal override void set_wheel_purchase_bonus( int value )
    {
        PlayerPrefs.SetInt( KEY_WHEEL_PURCHASE_BONUS, value );
        PlayerPrefs.Save();
    }
    
    /// <summary>
    /// The first call creates the timer at now plus the configured minutes. Later calls return that
    /// same stored moment until reset_first_pay_timer changes it.
    /// </summary>
    internal override DateTime get_first_pay_timer()
    {
        if ( !PlayerPrefs.HasKey( KEY_FIRST_PAY_TIMER_EXPIRE ) )
        {
            PlayerPrefs.SetString( KEY_FIRST_PAY_TIMER_EXPIRE, DateTime.Now.AddMinutes( GameData.FIRST_PAY_TIMER_MINUTES ).ToBinary().ToString() );
            PlayerPrefs.Save();            
        }
        return DateTime.FromBinary( Convert.ToInt64( PlayerPrefs.GetString( KEY_FIRST_PAY_TIMER_EXPIRE ) ) );
    }

    /// <summary>
    /// Only acts if the timer was already created. It then moves the expiry back by the configured
    /// minutes so it reads as past. If the key is absent, nothing happens, and a later
    /// get_first_pay_timer still starts a fresh window.
    /// </summary>
    internal override void reset_first_pay_timer()
    {
        if ( PlayerPrefs.HasKey( KEY_FIRST_PAY_TIMER_EXPIRE ) )
        {
            PlayerPrefs.SetString( KEY_FIRST_PAY_TIMER_EXPIRE, DateTime.Now.AddMinutes( -GameData.FIRST_PAY_TIMER_MINUTES ).ToBinary().ToString() );
            PlayerPrefs.Save();            
        }
    }

    internal override float get_total_bets()
    {
        // Totals default to 1 when never stored. For example, a first update_total_bets(50) stores
        // 51.
        return PlayerPrefs.GetFloat( KEY_TOTAL_BETS, 1f );
    }

    /// <summary>
    /// Adds the value to the current total, including the default of 1 when the key is unset, and
    /// writes the result back.
    /// </summary>
    internal override void update_total_bets( float value )
    {
        PlayerPrefs.SetFloat( KEY_TOTAL_BETS, get_total_bets() + value );
    }
    
    internal override float get_total_wins()
    {
        return PlayerPrefs.GetFloat( KEY_TOTAL_WINS, 1f );
    }

    internal override void update_total_wins( float value )
    {
        PlayerPrefs.SetFloat( KEY_TOTAL_WINS, get_total_wins() + value );
    }
}
