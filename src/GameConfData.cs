/*
 * Lazily loads app settings once, from a binary "config" text resource, into public fields. These
 * cover bundle ids, version, the store public key, ad unit ids, an ad network key, feedback
 * strings and a label shift. Outside play mode, or when the resource is missing, the fields keep
 * their defaults.
 */
using System.IO;
using UnityEngine;
using System.Linq;

class GameConfData
{
	static GameConfData m_Instance = null;

	public static GameConfData Instance
	{
		get
		{
			if( m_Instance != null ) 
				return m_Instance;

            // The instance is stored before Read runs, so an exception in Read still leaves later
            // calls returning a partly filled object.
            m_Instance = new GameConfData();

            m_Instance.Read();

		    return m_Instance;
		}

	}

	public string m_AppName = string.Empty;
	public string m_BundleAndroid = string.Empty;
	public string m_BundleIOS = string.Empty;
	public string m_ItunesID = string.Empty;
	public int m_VersionCode = 1;
	public string m_BundleVersion = string.Empty;

	//GOOGLE
	public string m_Public_key = string.Empty;

	//ADMOB
	public string m_AndroidAdMobBanner = string.Empty;
	public string m_AndroidAdMobInter = string.Empty;
	public string m_AndroidAdMobRewarded = string.Empty;

	//Applovin
    public string m_AppLovinKey = string.Empty;

    public string[] m_FeedbacksArray = new string[] { };

    public string m_ExtraLabelShift = string.Empty;

    /// <summary>
    /// Not read from the file; it always starts as a fresh PriceManager.
    /// </summary>
    public PriceManager m_priceManager = new PriceManager();
    //////////////////////////////////

    void Read ()
	{		
		TextAsset asset = null;
        
		if( Application.isPlaying )
		{
			asset = (TextAsset)Resources.Load("config", typeof(TextAsset));

			if (asset!=null)
			{
				using (MemoryStream stream = new MemoryStream(asset.bytes))
				{
					using (BinaryReader reader = new BinaryReader(stream))
					{
               
						// Values are length-prefixed strings read in a fixed order, so this order
						// must match the writer field for field. One missing value shifts every
						// later field.
						m_AppName = reader.ReadString();
						m_BundleAndroid = reader.ReadString();
						m_BundleIOS = reader.ReadString ();
						m_ItunesID = reader.ReadString();
						m_BundleVersion = reader.ReadString();
						// int.Parse throws a FormatException if this entry is not a whole number.
						m_VersionCode = int.Parse(reader.ReadString());
                     
						//GOOGLE
						m_Public_key = reader.ReadString();
						//ADMOB
						m_AndroidAdMobBanner = reader.ReadString();
						m_AndroidAdMobInter = reader.ReadString();
						m_AndroidAdMobRewarded = reader.ReadString();
                     
						//Applovin
						m_AppLovinKey = reader.ReadString ();

                        // For example, {"a","b"} yields a and b, and the empty pieces left between
                        // adjacent separators are dropped.
                        m_FeedbacksArray = reader.ReadString().Split(new[] { '{', '"', ',', '}' })
                            .Where(x => !string.IsNullOrEmpty(x)).ToArray();
                        m_ExtraLabelShift = reader.ReadString();

					}
				}
			}
			else
			{
				Debug.Log("------------------------->>> config==null!!!");
			}
		}
	}
}
