/*
 * Turns an NGUI UISlider into a stepped selector over the count from countProvider minus offset,
 * with Index holding the current step. Refresh rebuilds the steps and hooks SetNormalized to the
 * slider, so dragging maps the slider value back to a step. OnScroll and SetIndex move both the
 * index and the slider, detaching eventReceiver while they do so. Index raises onChanged only when
 * its value changes.
 */
using System;
using UnityEngine;

namespace ActivityControllers
{
    public class StepSlider
    {
        public GameObject slider;
        public int offset;
        public CountGetter countProvider;
        public ChangedHandler onChanged;
        int index = 0;

        /// <summary>
        /// Example: a count of 5 with offset 1 gives 4 steps and a numberOfSteps of 5 (positions 0
        /// to 4). A count at or below offset gives 0, and UpdateVisibility then hides the slider.
        /// </summary>
        public void Refresh()
        {
            UISlider slider =  this.slider.GetComponent<UISlider>();
            int totalNo = GetCount();
            int steps = totalNo - offset;

            slider.numberOfSteps = steps <= 0 ? 0 : steps + 1;
            slider.sliderValue = 0;

            Index = 0;
            
            UpdateVisibility();

            slider.onValueChange = SetNormalized;
        }

        /// <summary>
        /// When shrinking (v &lt; 0), the index is first pulled back so it stays inside the range
        /// left by GetCount. For example, with a count of 10, Index 8 and v = -3, the room after
        /// the index is 1, and 1 − 3 = -2, so Index becomes 6. The slider value is then set again
        /// from the index and the new number of steps.
        /// </summary>
        public void Step(int v)
        {
            if (Index != 0 && v < 0)
            {
                var limitAreaSize = GetCount() - (Index + 1);
                var afterNo = limitAreaSize + v;
                if (afterNo < 0)
                {
                    Index = Index + afterNo;
                }
            }

            UISlider slider = this.slider.GetComponent<UISlider>();
            slider.numberOfSteps += v;

            if (slider.numberOfSteps == 1)
            {
                slider.sliderValue = Index;
            }
            else
            {
                slider.sliderValue = Index / ((float)(slider.numberOfSteps - 1));
            }
        }

        public void UpdateVisibility()
        {
            UISlider slider = this.slider.GetComponent<UISlider>();

            bool isActive = false;
            if (slider.numberOfSteps > 0)
                isActive = true;

            if (this.slider.activeSelf != isActive)
                ExtendedGameObject.SetActiveDeeply(this.slider, isActive);
        }

        /// <summary>
        /// A positive v moves one step back and a negative v one step forward; zero, or a hidden
        /// slider, does nothing. With 5 steps, scrolling down from Index 2 gives Index 3 and moves
        /// a value of 0.5 to 0.75.
        /// </summary>
        public void OnScroll(GameObject go, float v)
        {
            if (v == 0)
                return;

            if (this.slider.activeSelf == false)
                return;

            UISlider slider = this.slider.GetComponent<UISlider>();

            // 这里保存了eventReceiver, 没有该处理, 每次调用_ChangeScore时onValueChange会重复调用者, OnDragCardScoreProgressBarSlider其int m_Score逐渐变大
            GameObject eventReceiver = slider.eventReceiver;
            slider.eventReceiver = null;



            int afterNo = Index;

            if (v > 0)
            {
                afterNo--;
                if (slider.numberOfSteps == 1)
                {
                    slider.sliderValue = 0;
                }
                else
                {
                    slider.sliderValue -= 1.0f / (slider.numberOfSteps - 1);
                }
            }
            else if (v < 0)
            {
                afterNo++;
                if (slider.numberOfSteps == 1)
                {
                    slider.sliderValue = 1;
                }
                else
                {
                    slider.sliderValue += 1.0f / (slider.numberOfSteps - 1);
                }
            }

            Index = Clamp(afterNo, 0, slider.numberOfSteps - 1);
            slider.sliderValue = Clamp(slider.sliderValue, 0, 1.0f);

            slider.eventReceiver = eventReceiver;
        }

        public void SetIndex(int afterNo)
        {
            UISlider slider = this.slider.GetComponent<UISlider>();

            GameObject eventReceiver = slider.eventReceiver;
            slider.eventReceiver = null;

            if (slider.numberOfSteps == 1)
            {
                slider.sliderValue = afterNo > 0 ? 1 : 0;
            }
            else
            {
                slider.sliderValue = afterNo / ((float)slider.numberOfSteps - 1);
            }
            Index = Clamp(afterNo, 0, slider.numberOfSteps - 1);
            slider.sliderValue = Clamp(slider.sliderValue, 0, 1.0f);

            slider.eventReceiver = eventReceiver;
        }

        /// <summary>
        /// Rounds v times (steps − 1): with 5 steps, v = 0.6 gives 2.4 and therefore Index 2.
        /// </summary>
        public void SetNormalized(float v)
        {
            int afterNo = 0;

            UISlider slider = this.slider.GetComponent<UISlider>();

            if (slider.numberOfSteps == 1)
            {
                afterNo = (slider.sliderValue == 0) ? 0 : 1;
            }
            else
            {
                float aveValue = 1.0f / (slider.numberOfSteps - 1);
                float afterValue = v / aveValue;
                afterNo = Mathf.RoundToInt(afterValue);
            }

            Index = Clamp(afterNo, 0, slider.numberOfSteps - 1);
        }

        /// <summary>
        /// The max is applied before the min, so when max is below min the result is min; with zero
        /// steps, the range 0 to -1 therefore yields 0.
        /// </summary>
        int Clamp(int v, int min, int max)
        {
            v = Math.Min(v, max);
            v = Math.Max(v, min);
            return v;
        }

        float Clamp(float v, float min, float max)
        {
            v = Math.Min(v, max);
            v = Math.Max(v, min);
            return v;
        }

        int GetCount()
        {
            if (countProvider != null)
            {
                return countProvider();
            }
            return 0;
        }

        public int Index
        {
            get { return index; }
            set
            {
                if (index != value)
                {
                    index = value;
                    if (onChanged != null)
                    {
                        onChanged();
                    }
                }
            }
        }

        public delegate int CountGetter();
        public delegate void ChangedHandler();
    }
}
