/*
 * Describes one kind of extra field: a label, a default value, an optional regular expression with
 * its own label, and a set of suggested values. Each string property turns null into an empty
 * string and raises a property change only when the value really differs. Hints are gathered from
 * comma-separated field values passed to UpdateHints and are kept unique without regard to case.
 * Load and Save read and write the four string properties as XML attributes of the same names.
 */
using System;
using System.Collections.Generic;
using AlneNex.SlimData;
using System.Xml;
using System.Collections;
using System.Text.RegularExpressions;

namespace AlneNex.RateThings
{
    public class ExtraFieldTemplate : UniqueItem
    {
        const string DefaultValueProperty = "DefaultValue";
        const string LabelProperty = "Label";
        const string PatternProperty = "Pattern";
        const string PatternLabelProperty = "PatternLabel";

        string m_defaultValue = string.Empty;
        /// <summary>
        /// Case-insensitive keys make "Red" and "red" one hint; the first spelling seen is kept,
        /// and Values come back sorted by key.
        /// </summary>
        SortedList<string, string> m_hints = new SortedList<string, string>(StringComparer.InvariantCultureIgnoreCase);
        string m_label = string.Empty;
        string m_pattern = string.Empty;
        string m_patternLabel = string.Empty;

        public ExtraFieldTemplate()
            : base()
        {
        }

        public ExtraFieldTemplate(string label, string defaultValue)
            : this()
        {
            Label = label;
            DefaultValue = defaultValue;
        }

        public string DefaultValue
        {
            get { return m_defaultValue; }
            set
            {
                if (value == null)
                    value = string.Empty;

                // Setting the same value again raises no change notification.
                if (value != m_defaultValue)
                {
                    m_defaultValue = value;
                    OnValueChanged();
                }
            }
        }

        protected virtual void OnValueChanged()
        {
            OnPropertyChanged(DefaultValueProperty);
        }

        public IEnumerable<string> Hints
        {
            get { return m_hints.Values; }
        }

        public void UpdateHints(string extraFieldValue)
        {
            // Each comma-separated part is trimmed and empty parts skipped, e.g. "red, Blue ,,RED"
            // adds "red" and "Blue".
            var array = extraFieldValue.Split(',');
            foreach (var i in array)
            {
                var s = i.Trim();
                if (s.Length > 0 && !m_hints.ContainsKey(s))
                    m_hints.Add(s, s);
            }
        }

        public string Label
        {
            get { return m_label; }
            set
            {
                if (value == null)
                    value = string.Empty;

                if (value != m_label)
                {
                    m_label = value;
                    OnLabelChanged();
                }
            }
        }

        protected virtual void OnLabelChanged()
        {
            OnPropertyChanged(LabelProperty);
        }

        public string Pattern
        {
            get { return m_pattern; }
            set
            {
                if (value == null)
                    value = string.Empty;

                if (value != m_pattern)
                {
                    m_pattern = value;
                    OnPatternChanged();
                }
            }
        }

        protected virtual void OnPatternChanged()
        {
            OnPropertyChanged(PatternProperty);
        }

        public string PatternLabel
        {
            get { return m_patternLabel; }
            set
            {
                if (value == null)
                    value = string.Empty;

                if (value != m_patternLabel)
                {
                    m_patternLabel = value;
                    OnPatternLabelChanged();
                }
            }
        }

        protected virtual void OnPatternLabelChanged()
        {
            OnPropertyChanged(PatternLabelProperty);
        }

        public bool Matches(string value)
        {
            // An empty pattern places no limit, so every value matches.
            if (string.IsNullOrEmpty(Pattern))
                return true;

            try
            {
                // The regex is built on each call; IsMatch is not anchored, so a pattern like \d
                // matches "a1" because part of the value fits.
                var regex = new Regex(Pattern, RegexOptions.IgnoreCase);
                return regex.IsMatch(value);
            }
            catch { }

            // An invalid pattern throws while the Regex is built and ends here, so nothing matches
            // it.
            return false;
        }

        public override string ToString()
        {
            // The template's text form is its label.
            return Label;
        }

        protected override bool Load(XmlNode node)
        {
            try
            {
                // A missing attribute throws and makes Load return false, but properties assigned
                // before it keep their new values.
                Label = node.Attributes[LabelProperty].Value;
                DefaultValue = node.Attributes[DefaultValueProperty].Value;
                Pattern = node.Attributes[PatternProperty].Value;
                PatternLabel = node.Attributes[PatternLabelProperty].Value;
                return true;
            }
            catch { }
            return false;
        }

        protected override void Save(XmlWriter writer)
        {
            // Writes the same attribute names that Load reads, so a saved template loads back
            // unchanged; the hints are not saved.
            writer.WriteAttributeString(LabelProperty, Label);
            writer.WriteAttributeString(DefaultValueProperty, DefaultValue);
            writer.WriteAttributeString(PatternProperty, Pattern);
            writer.WriteAttributeString(PatternLabelProperty, PatternLabel);
        }
    }
}
