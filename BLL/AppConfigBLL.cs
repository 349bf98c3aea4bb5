/*
 * Keeps one process-wide copy of a config record and of a keyword table keyed by InterfaceID, and
 * rebuilds each only when a notification time fetched through NotifyBLL differs from the last one
 * seen. Initialize runs both checks; ScanConfigNotify and ScanKeywordNotify compare the times and
 * call LoadConfig or LoadKeyword on a change. The loaded data and last-seen times sit in static
 * fields, so every instance reads and refreshes the same values through getConfig and getKeyword.
 * ResetEvent is per instance; each load resets it at the start and sets it again at the end.
 */
using System;
using System.Collections.Generic;
using Model;

using System.Threading;

namespace BLL
{ 
    public class AppConfigBLL
    {
        public AppConfigBLL()
        {

        }
        /// <summary>
        /// Runs the config check before the keyword check; on the first call both stored times are
        /// empty, so any non-empty notify time loads both.
        /// </summary>
        public void Initialize() {
            ScanConfigNotify();
            ScanKeywordNotify();
        }

        public bool ScanConfigNotify()
        {
            NotifyBLL notifyBLL = new NotifyBLL();
            string _notifyTime = notifyBLL.GetNotify(Common.CommonsParamatersHelper.SMS_NOTICE_FILTER_SYSCLIENTSITE).NotifyTime;
            // Plain string inequality decides the reload: with a stored "" and a fetched time, the
            // times differ and the config reloads; a second scan with the same time returns false
            // and skips the load.
            if (_notifyTime != configNotifyTime)
            {
                // The time is recorded before loading, so a load that logs an error is not retried
                // until the notify time changes again.
                configNotifyTime = _notifyTime;
                LoadConfig(); 
                return true;
            }
            else
                return false;
        }
        ManualResetEvent ResetEvent = new ManualResetEvent(true);
        public void LoadConfig()
        {
            Common.LogsHelper.Info("重新加载获取config");

            // Reset here and Set at the end bracket the reload; Set comes after the try/catch, so
            // a caught parsing error still sets the event again.
            ResetEvent.Reset();

            InterfaceBLL InterfaceBLL = new InterfaceBLL();
            // The new config becomes visible through getConfig here, before its
            // containstextusedtextdic is filled in below.
            config = InterfaceBLL.GetConfigModel();

            try
            {
                if (config != null && !string.IsNullOrEmpty(config.containstextusedtext))
                {
                    // Splits on '\r' and '\n' as separate characters and drops the empty entries,
                    // so "a\r\nb" gives "a" and "b" with no blank item between them.
                    string[] contains = config.containstextusedtext.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    Dictionary<string, string> containsdic = new Dictionary<string, string>();
                    foreach (string s in contains)
                    {
                        if (!string.IsNullOrEmpty(s))
                        {
                            // The indexer, unlike Add, lets a repeated line overwrite itself:
                            // "a\r\na" gives a single entry.
                            containsdic[s] = s;
                        }
                    }
                    config.containstextusedtextdic = containsdic;
                }
            }
            catch (Exception ex)
            {
                Common.LogsHelper.Error("AppConfigBLL # LoadConfig # {0} ", ex.Message);
                Common.LogsHelper.Error("AppConfigBLL # LoadConfig # {0} ", ex.Source);
                Common.LogsHelper.Error("AppConfigBLL # LoadConfig # {0} ", ex.ToString());
                Common.LogsHelper.Error(ex);
            }

            ResetEvent.Set();
        }

        public config getConfig()
        {
            return config;
        }
        public bool ScanKeywordNotify()
        {
            NotifyBLL notifyBLL = new NotifyBLL();
            string _notifyTime = notifyBLL.GetNotify(Common.CommonsParamatersHelper.SMS_NOTICE_FILTER_WORDNOALLS).NotifyTime;
            if (_notifyTime != keywordNotifyTime)
            {
                // As with the config time, the keyword time is saved before the load runs.
                keywordNotifyTime = _notifyTime;
                LoadKeyword();
                return true;
            }
            else
                return false;
        }
        public void LoadKeyword()
        {
            Common.LogsHelper.Info("重新加载获取keyword");

            ResetEvent.Reset();
            try
            {
                KeyWordBLL bll = new KeyWordBLL();

                // Only rows whose InterfaceID is not 0 are loaded.
                List<Model.keyword> listKeyword = bll.GetModelList(" InterfaceID<>0 ");

                Common.LogsHelper.Info("获取keyword # " + listKeyword.Count + "(条)");

                if (listKeyword != null && listKeyword.Count > 0)
                {
                    // Built in a local dictionary and swapped in at the end, so readers keep the
                    // old table until the new one is complete, and a caught exception leaves the
                    // old table in place.
                    Dictionary<long, Dictionary<int, object>> loaded = new Dictionary<long, Dictionary<int, object>>();
                    foreach (Model.keyword entity in listKeyword)
                    {
                        Dictionary<int, object> keywordEntry = new Dictionary<int, object>();
                        string keywordinfo = "";
                        string keywordz = "";
                        Common.RegexpTester regexpTester = new Common.RegexpTester();
                        if (!string.IsNullOrEmpty(entity.keywordinfo))
                        {
                            // Full-width commas are turned into ASCII commas, so "a，b" is stored
                            // as "a,b".
                            keywordinfo = entity.keywordinfo.Replace("，", ",");
                        }
                        if (!string.IsNullOrEmpty(entity.keywordz))
                        {

                            keywordz = entity.keywordz;
                            if (!string.IsNullOrEmpty(keywordz))
                            {
                                // Splits on '\n' only; blank or whitespace-only lines are skipped,
                                // but kept lines are added untrimmed, so a trailing '\r' from CRLF
                                // text stays in the pattern.
                                string[] words = keywordz.Split("\n".ToCharArray());
                                foreach (string s in words)
                                {
                                    if (!string.IsNullOrEmpty(s.Trim()))
                                    {
                                        regexpTester.Add(s);
                                    }
                                }
                            }
                        }
                        // Each entry holds key 0 = the normalized keywordinfo string and key 1 =
                        // the RegexpTester built from keywordz; callers must cast the values by
                        // these keys.
                        keywordEntry.Add(0, keywordinfo);

                        keywordEntry.Add(1, regexpTester);
                        // When several rows share an InterfaceID, the later row replaces the
                        // earlier one.
                        if (!loaded.ContainsKey(entity.InterfaceID))
                        {
                            loaded.Add(entity.InterfaceID, keywordEntry);
                        }
                        else
                        {
                            loaded[entity.InterfaceID] = keywordEntry;
                        }
                    }
                    keyword = loaded;
                }
                else {
                    // An empty result clears the table instead of keeping the previous keywords.
                    keyword = new Dictionary<long, Dictionary<int, object>>();
                }
            }
            catch (Exception ex)
            {
                Common.LogsHelper.Error("AppConfigBLL {0} # ", ex.Message);
                Common.LogsHelper.Error("AppConfigBLL {0} # ", ex.Source);
                Common.LogsHelper.Error("AppConfigBLL {0} # ", ex.ToString());
                Common.LogsHelper.Error(ex);
                Common.LogsHelper.Error("获取keyword异常");
            }

            ResetEvent.Set();
        }
        public Dictionary<long, Dictionary<int, object>> getKeyword()
        {
            return keyword;
        }
        /// <summary>
        /// Static, so these values are shared by every AppConfigBLL instance in the process.
        /// </summary>
        static Model.config config = new Model.config();
        static Dictionary<long, Dictionary<int, object>> keyword = new Dictionary<long, Dictionary<int, object>>();
        static string configNotifyTime = "";
        static string keywordNotifyTime = "";
    }
}
