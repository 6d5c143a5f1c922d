using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace SocialMonitor
{
    //
    // StopWordsChecker Class - Checks text for inappropriate words
    // Word patterns are read from the embedded WordsPatterns.txt resource
    //
    public class StopWordsChecker
    {
        /// <summary>
        /// Keys are lower-cased phrases from the resource. Values are integer ranks that CheckText
        /// adds up into a score.
        /// </summary>
        Hashtable badWordsMap = new Hashtable(new EqualityComparer());
        List<string> customWords = new List<string>();

        //
        // Init checker
        //
        public void Init(AppSettings settings)
        {
            // The map and the custom words are emptied first so that calling Init again does not
            // add the same phrases twice or keep stop words that were removed.
            badWordsMap.Clear();
            customWords.Clear();

            if (settings.CheckInappropriateContent == true)
            {
                // Read from resource file
                using (Stream fileStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("SocialMonitor.WordsPatterns.txt"))
                using (StreamReader reader = new StreamReader(fileStream))
                {
                    while (!reader.EndOfStream)
                    {
                        // Each line has the form phrase|rank. It is lower-cased to match the
                        // lower-cased words in CheckText, and a rank that is not a number throws.
                        string line = reader.ReadLine().ToLower();
                        string[] tokens = line.Split('|');
                        AddPhrase(tokens[0], Convert.ToInt32(tokens[1]), Convert.ToInt32(tokens[1]));
                    }
                }
            }

            // Custom words
            if (settings.StopWords.Count > 0)
                foreach (var s in settings.StopWords)
                    customWords.Add(s);
        }

        //
        // Add bad words patterns
        //
        private void AddPhrase(string phrase, int rank, int cat)
        {
            badWordsMap.Add(phrase, rank);
        }

        private string[] SplitWords(string s)
        {
            // Runs of non-word characters separate words. Empty pieces at the edges are dropped
            // later by the length check.
            return Regex.Split(s, @"\W+");
        }

        //
        // Check text for bad words
        //
        public bool CheckText(string strText, out string strBadWords)
        {
            strBadWords = "";

            if (!string.IsNullOrEmpty(strText))
            {
                HashSet<string> foundWords = new HashSet<string>(); // Unique words only, to prevent garbaging
                string[] words = SplitWords(strText);
                int score = 0;
                string badText = "";
                foreach (string word in words)
                {
                    string w = word.ToLower();
                    // Words of three characters or fewer never count toward the score.
                    if (w.Length > 3) // We compare only words with 4+ charaters
                    {
                        // Each distinct word is counted once, so repeating one word cannot raise
                        // the score.
                        if (badWordsMap.ContainsKey(w) && !foundWords.Contains(w))
                        {
                            badText += w + ' ';
                            score += Convert.ToInt32(badWordsMap[w]);
                            foundWords.Add(w);
                        }
                        // Checking stops as soon as the total reaches 3, e.g. ranks 1 and 2 flag
                        // the text on the second word. The words found so far are returned,
                        // separated by spaces.
                        if (score >= 3)
                        {
                            strBadWords = badText;
                            return true;
                        }
                    }
                }

                // Check custom words - inside the text (not separate words)
                foreach (string s in customWords)
                {
                    // Custom words match anywhere inside the text, ignoring case under the current
                    // culture. They are checked only when the scored words stay below 3, and the
                    // first match is returned.
                    int idx = strText.IndexOf(s, StringComparison.CurrentCultureIgnoreCase);
                    if (idx != -1)
                    {
                        strBadWords = s;
                        return true;
                    }
                }

            }

            return false;
        }
    }

    class EqualityComparer : IEqualityComparer
    {
        public bool Equals(object x, object y)
        {
            string s1 = x.ToString();
            string s2 = x.ToString();

            return s1.Contains(s2);
        }

        public int GetHashCode(object obj)
        {
            // The hash is taken from the lower-cased text so that case variants land in the same
            // bucket.
            return obj.ToString().ToLower().GetHashCode();
        }
    }
}
