/*
 * Holds one monitored child's record: key, account id, name, token, authorization mode, avatar,
 * error text and a nullable last-checked time.
 */
using System;

namespace SocialMonitor
{
    public class ChildDetails
    {
        public string Key { get; set; }
        public string ID { get; set; }
        public string Name { get; set; }
        public string Token { get; set; }
        public AuthMode Mode { get; set; }
        public string Avatar { get; set; }
        public string Errors { get; set; }
        public DateTime? LastChecked { get; set; }
    }
}
