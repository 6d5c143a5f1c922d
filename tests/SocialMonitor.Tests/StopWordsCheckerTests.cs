using System.Collections.Generic;
using SocialMonitor;
using Xunit;

namespace SocialMonitor.Tests
{
    public class StopWordsCheckerTests
    {
        static StopWordsChecker NewChecker(bool checkInappropriateContent, params string[] stopWords)
        {
            StopWordsChecker checker = new StopWordsChecker();
            checker.Init(new AppSettings() { CheckInappropriateContent = checkInappropriateContent, StopWords = new List<string>(stopWords) });
            return checker;
        }

        [Fact]
        public void ShippedWordsFlagTextOnceTheirRanksReachThree()
        {
            StopWordsChecker checker = NewChecker(true);
            string badWords;

            // crap (1) + shit (2): flagged on the second word, in order of appearance
            Assert.True(checker.CheckText("What CRAP, this is shit. Bye", out badWords));
            Assert.Equal("crap shit ", badWords);

            // A repeated word counts once, and "ass" is too short to count
            Assert.False(checker.CheckText("crap crap crap, ass", out badWords));
            Assert.Equal("", badWords);

            Assert.False(checker.CheckText("", out badWords));
        }

        [Fact]
        public void StopWordsMatchInsideTextIgnoringCase()
        {
            StopWordsChecker checker = NewChecker(true, "secret");
            string badWords;

            Assert.True(checker.CheckText("Meet at the TopSECRETplace", out badWords));
            Assert.Equal("secret", badWords);

            // Init again after the user removes the stop word: it no longer flags the text
            checker.Init(new AppSettings() { CheckInappropriateContent = true, StopWords = new List<string>() });
            Assert.False(checker.CheckText("Meet at the TopSECRETplace", out badWords));
        }

        [Fact]
        public void ShippedWordsAreLeftOutWhenContentCheckIsOff()
        {
            StopWordsChecker checker = NewChecker(false);
            string badWords;

            Assert.False(checker.CheckText("fuck cunt bitch", out badWords));
        }
    }
}
