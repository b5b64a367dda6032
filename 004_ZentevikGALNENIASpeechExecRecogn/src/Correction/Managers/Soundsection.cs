/*
 * Models a span of integer positions and subtracts one span from another, returning zero, one or
 * two remaining spans. The constructor orders the endpoints so that Start is never greater than
 * End, and the subtraction cases depend on that ordering. CanSubstract tests whether the other
 * span has an endpoint strictly inside this one or lies wholly within it.
 */
using System.Collections.Generic;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.Managers
{
    public class SoundSection
    {
        public int Start { get; private set; }
        public int End { get; private set; }
        public SoundSection NextMissingSection { get; set; }
        public SoundSection PreviousSection { get; set; }

        /// <summary>
        /// Reversed arguments are swapped, so (30, 10) gives Start 10 and End 30. Equal values give
        /// a zero-length span.
        /// </summary>
        public SoundSection(int start, int end)
        {
            if (start < end)
            {
                Start = start;
                End = end;
            }
            else
            {
                Start = end;
                End = start;
            }
        }

        /// <summary>
        /// Example with this = [10, 50]: [40, 80] and [10, 50] return true. [50, 80], which only
        /// shares an endpoint, and [0, 100], which covers the span, return false.
        /// </summary>
        internal bool CanSubstract(SoundSection soundSection)
        {
            return IsInnerPoint(soundSection.Start) ||
                   IsInnerPoint(soundSection.End) ||
                   (Contains(soundSection.Start) && Contains(soundSection.End));
        }

        public override string ToString()
        {
            return string.Format("Start: {0}, End: {1}", Start, End);
        }

        private bool Contains(int position)
        {
            return (position >= Start && position <= End);
        }

        private bool IsInnerPoint(int position)
        {
            return (position > Start && position < End);
        }

        /// <summary>
        /// Cases are tried in order. Example with a = [10, 50]: b = [0, 60] yields nothing, b = [0,
        /// 20] yields [20, 50], b = [40, 60] yields [10, 40], b = [20, 30] yields [10, 20] and [30,
        /// 50], and b = [60, 70] yields a copy of a.
        /// </summary>
        public static List<SoundSection> operator -(SoundSection a, SoundSection b)
        {
            var sections = new List<SoundSection>();

            if (b.Start <= a.Start && b.End >= a.End)
            {
                return sections;
            }
            if (b.Start <= a.Start && a.Contains(b.End))
            {
                sections.Add(new SoundSection(b.End, a.End));
            }
            else if (a.Contains(b.Start) && b.End >= a.End)
            {
                sections.Add(new SoundSection(a.Start, b.Start));
            }
            else if (a.Contains(b.Start) && a.Contains(b.End))
            {
                // The remaining pieces reuse b's endpoints, so adjacent pieces meet at b.Start and
                // b.End instead of excluding them.
                sections.Add(new SoundSection(a.Start, b.Start));
                sections.Add(new SoundSection(b.End, a.End));
            }
            else if (!a.Contains(b.Start) && !a.Contains(b.End))
            {
                // steps back since we find that section is not included in a
                sections.Add(new SoundSection(a.Start, a.End));
            }
            else
            {
                sections.Add(new SoundSection(a.Start, a.End));
            }

            return sections;
        }
    }
}
