// Stand-in for NGUI's UISpriteAnimation: steps the UISprite on its object through the atlas's
// sprites whose names start with namePrefix (in name order), framesPerSecond frames a second.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
    [SerializeField] string mPrefix = string.Empty;
    [SerializeField] int mFPS = 30;
    [SerializeField] bool mLoop = true;

    UISprite mSprite;
    readonly List<string> mFrames = new List<string>();
    float mDelta = 0f;
    int mIndex = 0;
    bool mActive = true;

    public string namePrefix
    {
        get { return mPrefix; }
        set
        {
            if (mPrefix != value)
            {
                mPrefix = value ?? string.Empty;
                RebuildFrames();
            }
        }
    }

    public int framesPerSecond
    {
        get { return mFPS; }
        set { mFPS = value; }
    }

    public bool loop
    {
        get { return mLoop; }
        set { mLoop = value; }
    }

    void Start()
    {
        RebuildFrames();
    }

    void Update()
    {
        if (!mActive || mSprite == null || mFrames.Count < 2 || mFPS <= 0)
            return;

        mDelta += Time.deltaTime;
        float rate = 1f / mFPS;
        while (mDelta >= rate && mActive)
        {
            mDelta -= rate;
            if (mIndex + 1 < mFrames.Count)
                mIndex++;
            else if (mLoop)
                mIndex = 0;
            else
                mActive = false;
            mSprite.spriteName = mFrames[mIndex];
        }
    }

    void RebuildFrames()
    {
        if (mSprite == null)
            mSprite = GetComponent<UISprite>();

        mFrames.Clear();
        mIndex = 0;
        mDelta = 0f;
        mActive = true;
        if (mSprite == null || mSprite.atlas == null)
            return;

        foreach (string name in mSprite.atlas.spriteNames)
        {
            if (string.IsNullOrEmpty(mPrefix) || name.StartsWith(mPrefix, System.StringComparison.Ordinal))
                mFrames.Add(name);
        }
        mFrames.Sort(string.CompareOrdinal);

        int current = mFrames.IndexOf(mSprite.spriteName);
        if (current >= 0)
            mIndex = current;
    }
}
