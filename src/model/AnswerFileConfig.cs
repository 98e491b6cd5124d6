/*
 * Holds the answer-file settings for a task step and turns them into one quoted string. The
 * constructor turns on autologon and profile copy, takes the current Windows user name as the
 * admin name and sets a blank password, while the locale and time zone fields start null. ToString
 * writes each field in a fixed order as a single-quoted key and value inside braces.
 */
using System;
using System.Linq;
using System.Management.Automation;
using System.Text;
using EvteTo.BDD.TaskAction.common;

namespace EvteTo.BDD.TaskAction.model
{
    /// <summary>
    /// * TimeZone - the time zone setting
    /// </summary>
    public class AnswerFileConfig
    {
        public String TimeZone { get; set; }
        public String InputLocale { get; set; }
        public String SystemLocale { get; set; }
        public String AdminUsername { get; set; }
        public String AdminPassword { get; set; }
        public Boolean Autologon { get; set; }
        public Boolean CopyProfile { get; set; }

        public AnswerFileConfig()
        {
            this.Autologon = true;
            this.CopyProfile = true;
            this.AdminUsername = System.Environment.UserName;
            // Admin may use a blank password if not specified
            this.AdminPassword = String.Empty;
        }

        public override string ToString()
        {
            // With the default values and no time zone or locales set, the output is
            // "{'TimeZone':'','InputLocale':'','SystemLocale':'',...,'Autologon':true,'CopyProfile':true}",
            // because appending a null string adds nothing.
            StringBuilder answerFileContent = new StringBuilder("\"{");
            answerFileContent.Append("'TimeZone'").Append(":").Append("'").Append(this.TimeZone).Append("'").Append(",");
            answerFileContent.Append("'InputLocale'").Append(":").Append("'").Append(this.InputLocale).Append("'").Append(",");
            answerFileContent.Append("'SystemLocale'").Append(":").Append("'").Append(this.SystemLocale).Append("'").Append(",");
            answerFileContent.Append("'AdminUsername'").Append(":").Append("'").Append(this.AdminUsername).Append("'").Append(",");
            answerFileContent.Append("'AdminPassword'").Append(":").Append("'").Append(this.AdminPassword).Append("'").Append(",");
            // Booleans are written unquoted and in lower case, as true or false.
            answerFileContent.Append("'Autologon'").Append(":").Append(this.Autologon.ToString().ToLower()).Append(",");
            answerFileContent.Append("'CopyProfile'").Append(":").Append(this.CopyProfile.ToString().ToLower());
            answerFileContent.Append("}\"");
            return answerFileContent.ToString();
        }
    }
}
