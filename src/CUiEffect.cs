/*
 * Singleton that drives sprite-frame animations on UI Images; a caller must invoke Update once per
 * frame. Each UIEffectTemplate steps its Image through a sprite array at a fixed frame time,
 * optionally pausing between passes. Unless it loops, it stops on a chosen frame after a set
 * number of passes. Removal is deferred: finished, replaced or deleted entries go into
 * m_desEffectList and leave m_effectList at the start of the next Update, so the list never
 * changes while it is being iterated.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CUiEffect
{
    static CUiEffect self = null;
    public static CUiEffect Inst()
    {
        if (self == null)
        {
            self = new CUiEffect();
        }
        return self;
    }

    List<UIEffectTemplate> m_effectList = new List<UIEffectTemplate>();
    /// <summary>
    /// 特效级联刷新（为了解決刷新时，用户下一帧闪现状态问题）
    /// </summary>
    List<UIEffectTemplate> m_desEffectList = new List<UIEffectTemplate>();

    public class UIEffectTemplate
    {
        float speed;
        int playNum;
        /// <summary>
        /// Counts the pass in progress, so it starts at 1.
        /// </summary>
        int curPlayNum = 1;
        Sprite[] spriteArray;
        Image img;
        float intervalTime;
        int stopIndex;
        bool isLoop;

        float curPlayTimer;
        int curIndex;
        bool isPlayOnce;
        float intervalTimer;
        public UIEffectTemplate(Image img, Sprite[] spriteArray, float speed, int playNum, float intervalTime, int stopIndex, bool isLoop)
        {
            this.img = img;
            this.spriteArray = spriteArray;
            this.speed = speed;
            this.playNum = playNum;
            this.intervalTime = intervalTime;
            this.stopIndex = stopIndex;
            this.isLoop = isLoop;
        }

        /// <summary>
        /// Times are in seconds: speed is the time per frame and intervalTime the extra hold at the
        /// start of each new pass. Frames restart at index 1, not 0. Example with 4 sprites,
        /// playNum 2 and no looping: indices 1, 2 and 3 show, then 1 is held for intervalTime plus
        /// speed, then 2 and 3 show, and then stopIndex is shown and the entry is queued for
        /// removal.
        /// </summary>
        public void Update()
        {
            if (intervalTimer <= 0)
            {
                isPlayOnce = false;
            }

            if (isPlayOnce)
            {
                intervalTimer -= Time.deltaTime;
            }
            else
            {
                curPlayTimer -= Time.deltaTime;
            }
            if (intervalTimer <= 0 && curPlayTimer <= 0)
            {
                curIndex++;
                if (!isLoop && curIndex >= spriteArray.Length)
                {
                    curPlayNum++;
                    if (curPlayNum > playNum)
                    {
                        img.sprite = spriteArray[stopIndex];
                        CUiEffect.Inst().m_desEffectList.Add(this);
                        return;
                    }
                    else
                    {
                        curIndex = 1;
                    }
                    intervalTimer = intervalTime;
                    isPlayOnce = true;
                }
                else if (isLoop && curIndex >= spriteArray.Length)
                {
                    curIndex = 1;
                    intervalTimer = intervalTime;
                    isPlayOnce = true;
                }

                img.sprite = spriteArray[curIndex];
                curPlayTimer = speed;
            }
        }

        public bool IsExist(Image image)
        {
            return image == img;
        }
    }

    public void Add(Image img,Sprite[] spriteArray, float speed, int playNum, float intervalTime, int stopIndex, bool isLoop = false)
    {
        // Any animation already on the same Image is queued, so the next Update removes it before
        // the new one first runs.
        foreach (UIEffectTemplate item in m_effectList)
        {
            if (item.IsExist(img))
            {
                m_desEffectList.Add(item);
            }
        }
        m_effectList.Add(new UIEffectTemplate(img, spriteArray, speed, playNum, intervalTime, stopIndex, isLoop));
    }

    public void Delete(Image img)
    {
        foreach (UIEffectTemplate item in m_effectList)
        {
            if (item.IsExist(img))
            {
                m_desEffectList.Add(item);
                // Only the first matching entry is queued.
                return;
            }
        }
    }

    public void Update()
    {
        // Queued removals happen before any entry updates, so a removed animation never advances
        // again.
        foreach (UIEffectTemplate item in m_desEffectList)
        {
            m_effectList.Remove(item);
        }
        m_desEffectList.Clear();

        foreach (UIEffectTemplate item in m_effectList)
        {
            item.Update();
        }
    }
}
