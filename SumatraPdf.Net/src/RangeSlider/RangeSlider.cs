/*
 * A range selector made of two sliders over the same Minimum..Maximum: the upper row sets
 * LowerValue (a range start) and the lower row sets UpperValue (a range end), both in seconds
 * for MediaWindow. A change made by the user raises MinValueChanged or MaxValueChanged with the
 * new value; values set from code while IsExternalValue is true raise nothing. A double-click on
 * either slider raises LowerSliderDoubleClick or UpperSliderDoubleClick.
 */
using System.Windows;
using System.Windows.Controls;

namespace SumatraPdf.Net.RangeSlider
{
    public delegate void RangeValueChangedEventHandler(object sender, double value);

    public delegate void SliderDoubleClickEventHandler(object sender);

    public class RangeSlider : UserControl
    {
        private readonly Slider LowerSlider = new Slider();
        private readonly Slider UpperSlider = new Slider();

        public event RangeValueChangedEventHandler MinValueChanged;
        public event RangeValueChangedEventHandler MaxValueChanged;
        public event SliderDoubleClickEventHandler LowerSliderDoubleClick;
        public event SliderDoubleClickEventHandler UpperSliderDoubleClick;

        public RangeSlider()
        {
            var panel = new StackPanel();
            panel.Children.Add(LowerSlider);
            panel.Children.Add(UpperSlider);
            Content = panel;

            LowerSlider.ValueChanged += (sender, e) =>
            {
                if (!IsExternalValue && MinValueChanged != null) MinValueChanged(this, e.NewValue);
            };
            UpperSlider.ValueChanged += (sender, e) =>
            {
                if (!IsExternalValue && MaxValueChanged != null) MaxValueChanged(this, e.NewValue);
            };
            LowerSlider.MouseDoubleClick += (sender, e) =>
            {
                if (LowerSliderDoubleClick != null) LowerSliderDoubleClick(this);
            };
            UpperSlider.MouseDoubleClick += (sender, e) =>
            {
                if (UpperSliderDoubleClick != null) UpperSliderDoubleClick(this);
            };
        }

        /// <summary>
        /// True while the owner sets the values from code, so those changes are not reported back.
        /// </summary>
        public bool IsExternalValue { get; set; }

        public double Minimum
        {
            get { return LowerSlider.Minimum; }
            set { LowerSlider.Minimum = value; UpperSlider.Minimum = value; }
        }

        public double Maximum
        {
            get { return LowerSlider.Maximum; }
            set { LowerSlider.Maximum = value; UpperSlider.Maximum = value; }
        }

        public double LowerValue
        {
            get { return LowerSlider.Value; }
            set { LowerSlider.Value = value; }
        }

        public double UpperValue
        {
            get { return UpperSlider.Value; }
            set { UpperSlider.Value = value; }
        }
    }
}
