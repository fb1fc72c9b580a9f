namespace ASP {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Web;
    
    
    /// <summary>
    /// deployment_scheduleactions_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class deployment_scheduleactions_aspx : global::deployment_ScheduleActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Determines the integers from an integer bitmask
        /// </summary>
        /// <remarks>
        /// Generated Method.
        /// </remarks>
        private System.Collections.Generic.List<int> bitIntToNumbers(int bits) {
            
                char[] convert = Convert.ToString(bits, 2).ToCharArray();
                List<int> converted = new List<int>();

                for (int i = convert.Length - 1; i >= 0; i--)
                {
                    if (convert[i].CompareTo('1') == 0)
                    {
                        converted.Add(convert.Length - i);
                    }
                }

                return converted;
        }
        
        /// <summary>
        /// Determines the three letter abbreviated days from a weekday bitmask
        /// </summary>
        /// <remarks>
        /// Generated Method.
        /// </remarks>
        private string WeekIntToString(int bits) {
            
                CultureInfo en = new CultureInfo("en-US");
                string[] abbrDays = en.DateTimeFormat.AbbreviatedDayNames;

                List<int> days = bitIntToNumbers(bits);
                List<String> result = new List<string>();

                foreach (int day in days)
                {
                    result.Add(abbrDays[day - 1]);
                }

                return String.Join(", ", result.ToArray());
        }
        
        /// <summary>
        /// Determines a string from a monthday bitmask
        /// </summary>
        /// <remarks>
        /// Generated Method.
        /// </remarks>
        private string MonthIntToString(int bits) {
            
                char[] convert = Convert.ToString(bits, 2).ToCharArray();
                ArrayList numbers = new ArrayList();

                for (int i = convert.Length - 1; i >= 0; i--)
                {
                    if (convert[i].CompareTo('1') == 0)
                    {
                        numbers.Add(convert.Length - i);
                    }
                }

                ArrayList numbersInString = new ArrayList();
                String ending;

                foreach (int number in numbers)
                {
                    if (number >= 11 && number <= 13)
                    {
                        ending = "th";
                    }
                    else if (number.ToString().Substring(number.ToString().Length - 1, 1) == "1")
                    {
                        ending = "st";
                    }
                    else if (number.ToString().Substring(number.ToString().Length - 1, 1) == "2")
                    {
                        ending = "nd";
                    }
                    else if (number.ToString().Substring(number.ToString().Length - 1, 1) == "3")
                    {
                        ending = "rd";
                    }
                    else
                    {
                        ending = "th";
                    }

                    numbersInString.Add(number + ending);
                }

                return String.Join(", ", numbersInString.ToArray());
        }
        
        /// <summary>
        /// Formats the day, hour and minutes from a timespan ticks in an interval
        /// </summary>
        /// <remarks>
        /// Generated Method.
        /// </remarks>
        private string IntervalTicksToString(long ticks) {
            
                TimeSpan now = new TimeSpan(ticks);
                double months = now.Days;
                double hours = now.Hours;
                double min = now.Minutes;

                return months + "d, " + hours + "h, " + min + "m";
        }
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public deployment_scheduleactions_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/deployment/ScheduleActions.aspx";
            if ((global::ASP.deployment_scheduleactions_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/deployment/ScheduleActions.aspx";
                dependencies[1] = "~/deployment/ScheduleActions.aspx.cs";
                global::ASP.deployment_scheduleactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.deployment_scheduleactions_aspx.@__initialized = true;
            }
        }

        #pragma warning disable 1591

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlForm1() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.Form1 = @__ctrl;
            @__ctrl.ID = "Form1";
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderForm1));
            return @__ctrl;
        }
        
        private void __RenderForm1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    ");
            bool edit = Request["action"] == "editSchedule";
            __w.Write("\r\n    <table class=\"contentTbl\" id=\"scheduleDialogTbl\">\r\n        <tr>\r\n            <td>\r\n" +
                    "                Schedule Name\r\n            </td>\r\n            <td>\r\n" +
                    "                <input type=\"text\" name=\"name\" class=\"stylish nospecialsigns\" style=\"width: 173px\" value=\"");
            if (edit) {Response.Write(HttpUtility.HtmlAttributeEncode(CurrentSchedule["ScheduleName"].ToString()));}
            __w.Write("\" spellcheck=\"false\"/>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n" +
                    "                Start Time\r\n            </td>\r\n            <td>\r\n" +
                    "                <div class=\"timepicker\">\r\n" +
                    "                    <input id=\"datepicker\" name=\"startTime\" style=\"width: 173px\" class=\"stylish\"/>\r\n" +
                    "                </div>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n" +
                    "                Execution\r\n            </td>\r\n            <td>\r\n" +
                    "                <input id=\"modeHdn\" type=\"hidden\" name=\"executionMode\" value=\"");
            if (edit) {Response.Write(CurrentSchedule["ExecutionMode"]);}
            __w.Write("\" />\r\n                <select id=\"executionDrp\" class=\"stylish\" style=\"margin: 0px;\">\r\n" +
                    "                    <option value=\"Once\" ref=\"OnceBox\" ");
            if (edit && CurrentSchedule["ExecutionMode"].ToString() == "Once"){Response.Write("selected");}
            __w.Write(">\r\n                        Once</option>\r\n                    <option value=\"Interval\" ref=\"IntervalBox\" ");
            if (edit && CurrentSchedule["ExecutionMode"].ToString() == "Interval"){Response.Write("selected");}
            __w.Write(">\r\n                        Interval</option>\r\n                    <option value=\"Daily\" ref=\"DayBox\" ");
            if (edit && CurrentSchedule["ExecutionMode"].ToString() == "Daily"){Response.Write("selected");}
            __w.Write(">\r\n                        Daily</option>\r\n                    <option value=\"Weekly\" ref=\"WeekBox\" ");
            if (edit && CurrentSchedule["ExecutionMode"].ToString() == "Weekly"){Response.Write("selected");}
            __w.Write(">\r\n                        Weekly</option>\r\n                    <option value=\"Monthly\" ref=\"MonthBox\" ");
            if (edit && CurrentSchedule["ExecutionMode"].ToString() == "Monthly"){Response.Write("selected");}
            __w.Write(">\r\n                        Monthly</option>\r\n                </select>\r\n            </td>\r\n        </tr>\r\n" +
                    "        <tr>\r\n            <td colspan=\"2\">\r\n                \r\n                \r\n                \r\n" +
                    "                <div id=\"IntervalBox\" class=\"typeSection\">\r\n                    ");
            
                double days = 0;
                double hours = 0;
                double min = 0;
                long ticks;
                TimeSpan span;
                if (Request["action"] == "editSchedule")
                {
                    ticks = long.Parse(CurrentSchedule["Interval"].ToString());
                    span = new TimeSpan(ticks);
                    days = span.Days;
                    hours = span.Hours;
                    min = span.Minutes;
                }
            
            __w.Write("\r\n                    <table style=\"border-collapse: collapse\">\r\n                        <tr>\r\n" +
                    "                            <td style=\"vertical-align: top\">\r\n" +
                    "                                <span style=\"vertical-align: top; display: inline-block\">Repeat Every </span>\r\n" +
                    "                            </td>\r\n                            <td>\r\n" +
                    "                                <div style=\"display: inline-block; margin-left: 35px; background: rgb(243, 243, 243); border-radius: 3px; box-shadow: 1px 1px 3px; padding: 10px; border: 1px solid #999999;\">\r\n" +
                    "                                    <table style=\"margin-left: -3px\">\r\n" +
                    "                                        <tr>\r\n" +
                    "                                            <td><input id=\"Text1\" name=\"repeatDays\" class=\"spinner\" min=\"0\" value=\"");
            if (edit && CurrentSchedule["ExecutionMode"].ToString() == "Interval") {Response.Write(days);} else {Response.Write(0);}
            __w.Write("\" />\r\n                                            <span>Day(s)</span> </td>\r\n" +
                    "                                        </tr>\r\n                                        <tr>\r\n" +
                    "                                            <td><input id=\"Text2\" name=\"repeatHours\" class=\"spinner\" min=\"0\" value=\"");
            if (edit && CurrentSchedule["ExecutionMode"].ToString() == "Interval") {Response.Write(hours);} else {Response.Write(0);}
            __w.Write("\" />\r\n                                            <span>Hour(s)</span> </td>\r\n" +
                    "                                        </tr>\r\n                                        <tr>\r\n" +
                    "                                            <td><input id=\"Text3\" name=\"repeatMins\" class=\"spinner\" min=\"0\" value=\"");
            if (edit && CurrentSchedule["ExecutionMode"].ToString() == "Interval") {Response.Write(min);} else {Response.Write(0);}
            __w.Write("\" />\r\n                                            <span>Minute(s)</span> </td>\r\n" +
                    "                                        </tr>\r\n                                    </table>\r\n" +
                    "                                </div>\r\n                            </td>\r\n                        </tr>\r\n" +
                    "                    </table>\r\n                </div>\r\n                \r\n                \r\n                \r\n" +
                    "                <div id=\"DayBox\" class=\"typeSection\">\r\n" +
                    "                    <table class=\"fullWidth\" style=\"margin-left: -3px\">\r\n                        <tr>\r\n" +
                    "                            <td style=\"width: 120px; padding-right: 30px;\">\r\n" +
                    "                                <div style=\"margin: 10px 10px 10px 118px; background: rgb(243, 243, 243); width: 145px; border-radius: 3px; box-shadow: 1px 1px 3px; padding: 10px; border: 1px solid #999999;\">\r\n" +
                    "                                    <div>\r\n                                        <div>\r\n" +
                    "                                        <input type=\"radio\" id=\"DailyOnce\" name=\"DayExecuteTimes\" value=\"once\" class=\"onceRbtn executeTimes dayInterval\" checked/><label for=\"DailyOnce\">Once</label>\r\n" +
                    "                                        </div>\r\n" +
                    "                                        <div class=\"lijntje\" style=\"margin: 5px 0\"></div>\r\n" +
                    "                                        <div>\r\n" +
                    "                                        <input type=\"radio\" id=\"DailyMultiple\" name=\"DayExecuteTimes\" value=\"multiple\" class=\"multiRbtn executeTimes dayInterval\" ref=\"DayInterval\"/><label for=\"DailyMultiple\">Every</label>\r\n" +
                    "                                        <select name=\"DayInterval\" class=\"stylish\">\r\n" +
                    "                                            <option value=\"1\">Hour</option>\r\n" +
                    "                                            <option value=\"2\">2 Hours</option>\r\n" +
                    "                                            <option value=\"3\">3 Hours</option>\r\n" +
                    "                                            <option value=\"4\">4 Hours</option>\r\n" +
                    "                                            <option value=\"6\">6 Hours</option>\r\n" +
                    "                                            <option value=\"8\">8 Hours</option>\r\n" +
                    "                                            <option value=\"12\">12 Hours</option>\r\n" +
                    "                                        </select>\r\n                                        </div>\r\n" +
                    "                                    </div>\r\n                                </div>\r\n" +
                    "                            </td>\r\n                        </tr>\r\n                    </table>\r\n" +
                    "                </div>\r\n                \r\n                \r\n\r\n" +
                    "                <div id=\"WeekBox\" class=\"typeSection\">\r\n" +
                    "                    <table class=\"fullWidth\" style=\"margin-left: -3px\">\r\n                        <tr>\r\n" +
                    "                            <td colspan=\"3\">\r\n" +
                    "                                <div style=\"background: rgb(230, 230, 230); padding: 15px; box-shadow: 1px 1px 5px; border-radius: 3px; display: inline-block;\">\r\n" +
                    "                                    <div style=\"margin-bottom: 10px; background: rgb(243, 243, 243); width: 297px; border-radius: 3px; box-shadow: 1px 1px 3px; padding: 10px; border: 1px solid #999999;\">\r\n" +
                    "                                        <div>\r\n                                            <div>\r\n" +
                    "                                            <input type=\"radio\" id=\"WeekOnce\" name=\"WeekExecuteTimes\" value=\"once\" class=\"onceRbtn executeTimes weekInterval\" checked/><label for=\"WeekOnce\">Once</label>\r\n" +
                    "                                            </div>\r\n" +
                    "                                            <div class=\"lijntje\" style=\"margin: 5px 0\"></div>\r\n" +
                    "                                            <div>\r\n" +
                    "                                            <input type=\"radio\" id=\"WeekMultiple\" name=\"WeekExecuteTimes\" value=\"multiple\" class=\"multiRbtn executeTimes weekInterval\" ref=\"WeekInterval\"/><label for=\"WeekMultiple\">Every</label>\r\n" +
                    "                                            <select name=\"WeekInterval\" class=\"stylish\">\r\n" +
                    "                                                <option value=\"1\">Hour</option>\r\n" +
                    "                                                <option value=\"2\">2 Hours</option>\r\n" +
                    "                                                <option value=\"3\">3 Hours</option>\r\n" +
                    "                                                <option value=\"4\">4 Hours</option>\r\n" +
                    "                                                <option value=\"6\">6 Hours</option>\r\n" +
                    "                                                <option value=\"8\">8 Hours</option>\r\n" +
                    "                                                <option value=\"12\">12 Hours</option>\r\n" +
                    "                                            </select>\r\n                                            </div>\r\n" +
                    "                                        </div>\r\n                                    </div>\r\n" +
                    "                                    <input type=\"hidden\" id=\"weekDaysHdn\" name=\"repeatWeekDays\" />\r\n" +
                    "                                    <div id=\"weekdayPicker\">\r\n                                        ");
            
                List<int> weekdays = new List<int>();
                if (Request["action"] == "editSchedule")
                {
                    weekdays = bitIntToNumbers(int.Parse(CurrentSchedule["WeekDays"].ToString()));
                }
            
            __w.Write("\r\n                                        <div class=\"day ");
            if (edit && weekdays.Contains(2)) {Response.Write("selectedDay");}
            __w.Write("\">\r\n                                            <div class=\"verySmallGeneralMargin centeredText\" value=\"2\">Mon</div>\r\n" +
                    "                                        </div>\r\n                                        <div class=\"day ");
            if (edit && weekdays.Contains(3)) {Response.Write("selectedDay");}
            __w.Write("\">\r\n                                            <div class=\"verySmallGeneralMargin centeredText\" value=\"3\">Tue</div>\r\n" +
                    "                                        </div>\r\n                                        <div class=\"day ");
            if (edit && weekdays.Contains(4)) {Response.Write("selectedDay");}
            __w.Write("\">\r\n                                            <div class=\"verySmallGeneralMargin centeredText\" value=\"4\">Wed</div>\r\n" +
                    "                                        </div>\r\n                                        <div class=\"day ");
            if (edit && weekdays.Contains(5)) {Response.Write("selectedDay");}
            __w.Write("\">\r\n                                            <div class=\"verySmallGeneralMargin centeredText\" value=\"5\">Thu</div>\r\n" +
                    "                                        </div>\r\n                                        <div class=\"day ");
            if (edit && weekdays.Contains(6)) {Response.Write("selectedDay");}
            __w.Write("\">\r\n                                            <div class=\"verySmallGeneralMargin centeredText\" value=\"6\">Fri</div>\r\n" +
                    "                                        </div>\r\n                                        <div class=\"day ");
            if (edit && weekdays.Contains(7)) {Response.Write("selectedDay");}
            __w.Write("\">\r\n                                            <div class=\"verySmallGeneralMargin centeredText\" value=\"7\">Sat</div>\r\n" +
                    "                                        </div>\r\n                                        <div class=\"day ");
            if (edit && weekdays.Contains(1)) {Response.Write("selectedDay");}
            __w.Write("\">\r\n                                            <div class=\"verySmallGeneralMargin centeredText\" value=\"1\">Sun</div>\r\n" +
                    "                                        </div>\r\n                                    </div>\r\n" +
                    "                                </div>\r\n                            </td>\r\n                        </tr>\r\n" +
                    "                        \r\n                        \r\n                    </table>\r\n" +
                    "                </div>\r\n                \r\n                \r\n\r\n" +
                    "                <div id=\"MonthBox\" class=\"typeSection\">\r\n" +
                    "                <table class=\"fullWidth\" style=\"margin-left: -3px\">\r\n                        <tr>\r\n" +
                    "                            <td style=\"width: 120px; padding-right: 30px;\">\r\n" +
                    "                                <div style=\"background: rgb(230, 230, 230); padding: 15px; box-shadow: 1px 1px 5px; border-radius: 3px; width: 256px;\">\r\n" +
                    "                                    <div style=\"margin: 10px 10px 10px 0; background: rgb(243, 243, 243); width: 232px; border-radius: 3px; box-shadow: 1px 1px 3px; padding: 10px; border: 1px solid #999999;\">\r\n" +
                    "                                        <div>\r\n                                            <div>\r\n" +
                    "                                            <input type=\"radio\" id=\"MonthOnce\" name=\"MonthExecuteTimes\" value=\"once\" class=\"onceRbtn executeTimes monthInterval\" checked/><label for=\"MonthOnce\">Once</label>\r\n" +
                    "                                            </div>\r\n" +
                    "                                            <div class=\"lijntje\" style=\"margin: 5px 0\"></div>\r\n" +
                    "                                            <div>\r\n" +
                    "                                            <input type=\"radio\" id=\"MonthMultple\" name=\"MonthExecuteTimes\" value=\"multiple\" class=\"multiRbtn executeTimes monthInterval\" ref=\"MonthInterval\"/><label for=\"MonthMultple\">Every</label>\r\n" +
                    "                                            <select name=\"MonthInterval\" class=\"stylish\">\r\n" +
                    "                                                <option value=\"1\">Hour</option>\r\n" +
                    "                                                <option value=\"2\">2 Hours</option>\r\n" +
                    "                                                <option value=\"3\">3 Hours</option>\r\n" +
                    "                                                <option value=\"4\">4 Hours</option>\r\n" +
                    "                                                <option value=\"6\">6 Hours</option>\r\n" +
                    "                                                <option value=\"8\">8 Hours</option>\r\n" +
                    "                                                <option value=\"12\">12 Hours</option>\r\n" +
                    "                                            </select>\r\n                                            </div>\r\n" +
                    "                                        </div>\r\n                                    </div>\r\n" +
                    "                                        <input type=\"hidden\" id=\"daysHdn\" name=\"repeatDays\" />\r\n" +
                    "                                        <div id=\"dayPicker\" class=\"timepicker\" >\r\n" +
                    "                                            <div id=\"dayPickerHeader\">Days</div>\r\n" +
                    "                                        </div>\r\n                                </div>\r\n" +
                    "                            </td>\r\n                        </tr>\r\n" +
                    "                    </table>                    \r\n                </div>\r\n            </td>\r\n" +
                    "        </tr>\r\n    </table>\r\n    ");
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControl__control2() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__control2));
            return @__ctrl;
        }
        
        private void __Render__control2(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n                ");
            
                bool edit = Request["action"] == "editConfig";
            
            __w.Write("\r\n\r\n                <table class=\"contentTbl\" style=\"white-space: nowrap; \">\r\n                        ");
            if (Request["source"] != "package" && Request["source"] != "asset" && Request["source"] != "report" && Request["source"] != "group" && Request["source"] != "assets" && Request["source"] != "config"){
                __w.Write("\r\n                            <tr>\r\n                            <td style=\"width:50px;\">Execution Plan</td>\r\n" +
                        "                            <td colspan=\"3\">\r\n" +
                        "                                <input type=\"radio\" name=\"executionPlan\" id=\"scheduleRbtn\" value=\"0\" ");
                if (!edit || (edit && !(bool)CurrentConfig["DeployAfterScan"])){Response.Write("checked");}
                __w.Write("/>\r\n                                <span><label for=\"scheduleRbtn\">Schedule</label></span>\r\n" +
                        "                                <select id=\"scheduleDrp\" name=\"schedule\" ref=\"scheduleRbtn\" style=\"width: 216px;\" class=\"stylish\" ");
                if (edit && (bool)CurrentConfig["DeployAfterScan"]){Response.Write("disabled");}
                __w.Write(">\r\n                                    ");
                foreach (DataRow schedule in Schedules.Rows) {
                    __w.Write("  \r\n                                        <option value=\"");
                    __w.Write(HttpUtility.HtmlEncode(schedule["ScheduleID"]));
                    __w.Write("\" ");
                    if (edit && schedule["ScheduleID"].ToString() == CurrentConfig["ScheduleID"].ToString()) { Response.Write("selected"); }
                    __w.Write(">");
                    __w.Write(HttpUtility.HtmlEncode(schedule["ScheduleName"]));
                    __w.Write("</option>\r\n                                    ");
                }
                __w.Write(" \r\n                                </select>\r\n                            </td>\r\n" +
                        "                            </tr>\r\n                            <tr>\r\n" +
                        "                                <td></td>\r\n                                <td colspan=\"3\">\r\n" +
                        "                                    <input type=\"radio\" name=\"executionPlan\" id=\"afterScanningRbtn\" value=\"1\" ");
                if (edit && (bool)CurrentConfig["DeployAfterScan"]){Response.Write("checked");}
                __w.Write("/>\r\n                                    <span><label for=\"afterScanningRbtn\">After Scanning</label></span><img class=\"info\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/unknown16.png\" style=\"cursor: help; margin-left:10px;\" title=\"The deployment will be executed after scanning the selected assets. This way you are sure the assets are online when deploying since an asset can not be scanned when it\'s offline.\"/>\r\n" +
                        "                                </td>\r\n                            </tr>\r\n                        ");
            } else if (Request["source"] != "config") {
                __w.Write("\r\n                            <input type=\"hidden\" name=\"visible\" value=\"true\"/>\r\n                        ");
            }
            if (Request["source"] != "package" && Request["source"] != "config"){
                __w.Write("\r\n                        <tr>\r\n                            <td style=\"padding-right: 20px; width:50px;\">Package</td>\r\n" +
                        "                            <td colspan=\"3\">\r\n" +
                        "                                <select id=\"packageDrp\" name=\"package\" style=\"width: 300px;\" class=\"stylish\">\r\n" +
                        "                                    ");
                foreach (DataRow package in Packages.Rows) {
                    __w.Write(" \r\n                                    <option value=\"");
                    __w.Write(HttpUtility.HtmlEncode(package["PackageID"]));
                    __w.Write("\" ");
                    if (edit && package["PackageID"].ToString() == CurrentConfig["PackageID"].ToString()) { Response.Write("selected"); }
                    __w.Write(">");
                    __w.Write(HttpUtility.HtmlEncode(package["PackageName"]));
                    __w.Write("</option>\r\n                                    ");
                }
                __w.Write(" \r\n                                </select>\r\n                            </td>\r\n" +
                        "                        </tr>\r\n                        ");
            } else if (Request["source"] == "config") {
                __w.Write("\r\n                            <input type=\"hidden\" name=\"package\" value=\"");
                __w.Write(HttpUtility.HtmlEncode(Request["packageID"]));
                __w.Write("\"/>\r\n                            <input type=\"hidden\" name=\"config\" value=\"");
                __w.Write(HttpUtility.HtmlEncode(Request["configID"]));
                __w.Write("\"/>\r\n                        ");
            } else {
                __w.Write("\r\n                            <input type=\"hidden\" name=\"package\" value=\"");
                __w.Write(HttpUtility.HtmlEncode(Request["packageID"]));
                __w.Write("\"/>\r\n                        ");
            }
            if (Request["source"] != "asset" && Request["source"] != "report" && Request["source"] != "group" && Request["source"] != "assets" && Request["source"] != "config"){
                __w.Write("\r\n                        <tr>\r\n                            <td style=\"width:50px; white-space: nowrap\">Deploy On</td>\r\n" +
                        "                            <td><input type=\"radio\" id=\"assetGroupRbtn\" name=\"assetType\" ref=\"assetGroupDrp\" value=\"1\" checked/><label for=\"assetGroupRbtn\" style=\"margin-right:47px; padding-left: 3px;\">Group</label></td>\r\n" +
                        "                            <td><input type=\"radio\" id=\"reportRbtn\" name=\"assetType\" ref=\"reportDrp\" value=\"0\" ");
                if (edit && int.Parse(CurrentConfig["linkType"].ToString()) == 0) { Response.Write("checked"); }
                __w.Write("/><label for=\"reportRbtn\" style=\"margin-right:44px; padding-left: 3px;\">Report</label></td>\r\n" +
                        "                            <td><input type=\"radio\" id=\"assetsRbtn\" name=\"assetType\" ref=\"assetsbox\" value=\"2\" ");
                if (edit && int.Parse(CurrentConfig["linkType"].ToString()) == 2) { Response.Write("checked"); }
                __w.Write("/><label for=\"assetsRbtn\" style=\"padding-left: 3px;\">Selection</label></td>\r\n" +
                        "                        </tr>\r\n                        <tr>\r\n" +
                        "                            <td style=\"width:50px;\"></td>\r\n                            <td colspan=\"3\">\r\n" +
                        "                                <select id=\"assetGroupDrp\" name=\"assetGroup\" style=\"width: 300px; display: none;height:24px;margin-bottom:5px;\" class=\"assetSelector stylish\">\r\n" +
                        "                                ");
                foreach (DataRow group in AssetGroups.Rows) {
                    __w.Write("      \r\n                                    <option value=\"");
                    __w.Write(HttpUtility.HtmlEncode(group["AssetGroupID"]));
                    __w.Write("\" ");
                    if (edit && group["AssetGroupID"].ToString() == CurrentConfig["AssetGroupID"].ToString()) { Response.Write("selected"); }
                    __w.Write(">");
                    __w.Write(HttpUtility.HtmlEncode(group["AssetGroup"]));
                    __w.Write("</option>\r\n                                ");
                }
                __w.Write(" \r\n                                </select>\r\n" +
                        "                                <select id=\"reportDrp\" name=\"report\" style=\"width: 300px; display: none; height:24px;margin-bottom:5px;\" class=\"assetSelector stylish\">\r\n" +
                        "                                    ");
                foreach (DataRow report in Reports.Rows) {
                    __w.Write("\r\n                                        <option value=\"");
                    __w.Write(HttpUtility.HtmlEncode(report["Reportquery"].ToString()));
                    __w.Write("\" ");
                    if (edit && report["Reportquery"].ToString() == CurrentConfig["Reportquery"].ToString()) { Response.Write("selected"); }
                    __w.Write(">");
                    __w.Write(HttpUtility.HtmlEncode(report["ReportName"]));
                    __w.Write("</option>\r\n                                    ");
                }
                __w.Write("\r\n                                </select>\r\n" +
                        "                                <div class=\"assetSelector\" style=\"display: none;\" id=\"assetsbox\" >\r\n" +
                        "                                    <input type=\"hidden\" name=\"assets\" id=\"selectedAssetIds\" ");
                if (edit && int.Parse(CurrentConfig["LinkType"].ToString()) == 2){
                    var selectedBldr = new StringBuilder();
                    foreach (DataRow asset in SelectedAsset.Rows) {
                        selectedBldr.Append(asset["AssetID"] + ",");
                    }
                    Response.Write("value=\"" + selectedBldr.ToString().TrimEnd(' ', ',') + "\"");
                }
                __w.Write(" />\r\n                                    <input type=\"hidden\" id=\"selectedAssets\" ");
                if (edit && int.Parse(CurrentConfig["LinkType"].ToString()) == 2){
                    StringBuilder hiddenFieldValue = new StringBuilder();
                    hiddenFieldValue.Append("{");
                    foreach (DataRow asset in SelectedAsset.Rows) {
                        hiddenFieldValue.Append("\"asset_" + asset["AssetID"] + "\" : \"" + HttpUtility.HtmlAttributeEncode(asset["AssetName"].ToString()) + "\"" + ", ");
                    }
                    if (SelectedAsset.Rows.Count != 0) {
                        hiddenFieldValue.Length -= 2;
                    }
                    hiddenFieldValue.Append("}");
                    Response.Write("value='"+ hiddenFieldValue + "'");
                }
                __w.Write(" />\r\n                                    <a class=\"btn\" id=\"addAssetsBtn\" style=\"margin-bottom: 5px;\"><img class=\"icon\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/plus.png\"/>Select Assets</a>\r\n" +
                        "                                    <div style=\"max-height: 109px; overflow:auto; border: 1px solid silver; box-shadow: 1px 1px 3px; width: 298px;display: none\" id=\"selectedAssetsBox\">\r\n" +
                        "                                        <table class=\"oddEvenTable\" style=\"width: 100%\" id=\"selectedAssetsTbl\">\r\n" +
                        "                                            ");
                if (edit && int.Parse(CurrentConfig["LinkType"].ToString()) == 2){
                    foreach (DataRow asset in SelectedAsset.Rows) {
                        __w.Write("\r\n                                                    <tr ");
                        if (SelectedAsset != null && SelectedAsset.Select("AssetID = " + asset["AssetID"]).Count() == 1) { Response.Write("class=\"selected\""); }
                        __w.Write(">\r\n                                                    <td style=\"display:none\">");
                        __w.Write(HttpUtility.HtmlEncode(asset["AssetID"]));
                        __w.Write("</td><td style=\"width: 16px\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/windows16.png\" /></td><td>");
                        __w.Write(HttpUtility.HtmlEncode(HttpUtility.HtmlEncode(asset["assetName"])));
                        __w.Write("</td>\r\n                                                    </tr>\r\n                                                ");
                    }
                }
                __w.Write("\r\n                                        </table>\r\n                                    </div>\r\n" +
                        "                                </div>\r\n                            </td>\r\n" +
                        "                        </tr>\r\n                        ");
            } else if (Request["source"] != "config") {
                if (Request["source"] == "asset" || Request["source"] == "assets") {
                    __w.Write("\r\n                                <input type=\"hidden\" name=\"assets\" value=\"");
                    __w.Write(HttpUtility.HtmlEncode(Request["AssetID"]));
                    __w.Write("\"/>\r\n                                <input type=\"hidden\" name=\"assetType\" value=\"2\"/>\r\n                            ");
                } else if (Request["source"] == "report") {
                    __w.Write("\r\n                                <input type=\"hidden\" name=\"report\" value=\"");
                    __w.Write(HttpUtility.HtmlEncode(Request["Report"]));
                    __w.Write("\"/>\r\n                                <input type=\"hidden\" name=\"assetType\" value=\"0\"/>\r\n                            ");
                } else if (Request["source"] == "group") {
                    __w.Write("\r\n                                <input type=\"hidden\" name=\"assetGroup\" value=\"");
                    __w.Write(HttpUtility.HtmlEncode(Request["GroupID"]));
                    __w.Write("\"/>\r\n                                <input type=\"hidden\" name=\"assetType\" value=\"1\"/>\r\n                            ");
                }
            }
            __w.Write("\r\n\r\n                        <tr><td>\r\n                            <label for=\"WOLChk\">\r\n" +
                    "                                <span>Wake On Lan</span>\r\n" +
                    "                                <img class=\"info\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/unknown16.png\" style=\"cursor: help;\" align=\"absbottom\" title=\"When \'Wake On Lan\' is checked the selected assets will be turned on before deploying.\"/>\r\n" +
                    "                            </label></td><td colspan=\"3\"><input type=\"checkbox\" id=\"WOLChk\" name=\"WakeOnLan\" ref=\"scheduleRbtn\" ");
            if (edit && bool.Parse(CurrentConfig["WOL"].ToString())){Response.Write("checked");}
            __w.Write("/></td></tr>\r\n                        <tr>\r\n" +
                    "                            <td style=\"padding-top: 15px; white-space: normal\">\r\n" +
                    "                                <span>Estimated Boot Time Per Asset</span>\r\n" +
                    "                                <img class=\"info\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/unknown16.png\" style=\"cursor: help;\" align=\"absbottom\" title=\"This is the estimated time that the selected assets will need to boot. When this time has elapsed the deployment will start.\"/></td>\r\n" +
                    "                            <td colspan=\"3\">\r\n" +
                    "                                <div id=\"estimatedBootTime\">\r\n" +
                    "                                    <input id=\"bootTimeSpn\" class=\"numeric\" ref=\"scheduleRbtn\" max=\"30\" min=\"0\" name=\"WakeOnLanTime\" ");
            if (edit && CurrentConfig["WOLTime"] != DBNull.Value){Response.Write("value='" + CurrentConfig["WOLTime"] + "'");} else { Response.Write("value='5'"); }
            __w.Write("/>\r\n                                    <p>&nbsp;Minutes</p>\r\n" +
                    "                                </div>\r\n                            </td>\r\n" +
                    "                        </tr>\r\n                        <tr>\r\n" +
                    "                            <td>When Computer Offline</td>\r\n" +
                    "                            <td colspan=\"3\">\r\n" +
                    "                                <input type=\"radio\" name=\"retry\" value=\"0\" id=\"dontRetryRbtn\" ");
            __w.Write(HttpUtility.HtmlEncode(!edit || CurrentConfig["RetryDate"] == DBNull.Value ? "checked" : ""));
            __w.Write("/>\r\n                                <span><label for=\"dontRetryRbtn\">Don\'t Retry</label></span>\r\n" +
                    "                            </td>\r\n                        </tr>\r\n                        <tr>\r\n" +
                    "                            <td></td>\r\n                            <td colspan=\"3\">\r\n" +
                    "                                <input type=\"radio\" name=\"retry\" id=\"retryDuringRbtn\" value=\"1\"  ");
            __w.Write(HttpUtility.HtmlEncode(edit && CurrentConfig["RetryDate"] != DBNull.Value ? "checked" : ""));
            __w.Write("/>\r\n                                <span><label for=\"retryDuringRbtn\">Retry During </label></span>\r\n" +
                    "                                <select name=\"retryTime\" class=\"disabled\" ref=\"retryDuringRbtn\" ");
            __w.Write(HttpUtility.HtmlEncode(edit && CurrentConfig["RetryDate"] != DBNull.Value ? "" : "disabled"));
            __w.Write(">\r\n                                    <option value=\"1\" ");
            __w.Write(HttpUtility.HtmlEncode(edit && CurrentConfig["RetryTime"].ToString() == "1" ? "selected" : ""));
            __w.Write(">1 Hour</option>\r\n                                    <option value=\"3\" ");
            __w.Write(HttpUtility.HtmlEncode(edit && CurrentConfig["RetryTime"].ToString() == "3" ? "selected" : ""));
            __w.Write(">3 Hours</option>\r\n                                    <option value=\"6\" ");
            __w.Write(HttpUtility.HtmlEncode(edit && CurrentConfig["RetryTime"].ToString() == "6" ? "selected" : ""));
            __w.Write(">6 Hours</option>\r\n                                    <option value=\"12\" ");
            __w.Write(HttpUtility.HtmlEncode(edit && CurrentConfig["RetryTime"].ToString() == "12" ? "selected" : ""));
            __w.Write(">12 Hours</option>\r\n                                    <option value=\"24\" ");
            __w.Write(HttpUtility.HtmlEncode(edit && CurrentConfig["RetryTime"].ToString() == "24" ? "selected" : ""));
            __w.Write(">1 Day</option>\r\n                                    <option value=\"48\" ");
            __w.Write(HttpUtility.HtmlEncode(edit && CurrentConfig["RetryTime"].ToString() == "48" ? "selected" : ""));
            __w.Write(">2 Day</option>\r\n                                    <option value=\"72\" ");
            __w.Write(HttpUtility.HtmlEncode(edit && CurrentConfig["RetryTime"].ToString() == "72" ? "selected" : ""));
            __w.Write(">3 Days</option>\r\n                                    <option value=\"168\" ");
            __w.Write(HttpUtility.HtmlEncode(edit && CurrentConfig["RetryTime"].ToString() == "168" ? "selected" : ""));
            __w.Write(">1 Week</option>\r\n                                </select>\r\n" +
                    "                            </td>\r\n                        </tr>\r\n" +
                    "                        <tr class=\"runModeRow\">\r\n" +
                    "                            <td><span>Run Mode</span>\r\n" +
                    "                                <img class=\"info\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/unknown16.png\" style=\"cursor: help;\" align=\"absbottom\" title=\"To deploy a package on an asset, the deploying server will need access to the selected asset(s). The server can either schedule the task to be deployed under the Windows system account, with a predefined Windows scanning credential or with the currently logged on user.\"/>\r\n" +
                    "                            </td>\r\n" +
                    "                            <td colspan=\"3\" id=\"runModeTd\">\r\n" +
                    "                                <input type=\"radio\" name=\"runMode\" id=\"runModenr1\" value=\"1\" \r\n" +
                    "                                    ");
            
                                if (edit) {
                                        if (int.Parse(CurrentConfig["RunMode"].ToString()) == 1){
                                            Response.Write("checked");
                                        }
                                    } else if (int.Parse(Settings["DeploymentRunMode"].ToString()) == 1) {
                                        Response.Write("checked");
                                }
            
            __w.Write("/>\r\n                                <span><label for=\"runModenr1\">System Account</label></span>\r\n" +
                    "                            </td>\r\n                        </tr>\r\n" +
                    "                        <tr class=\"runModeRow\">\r\n                            <td></td>\r\n" +
                    "                            <td colspan=\"2\">\r\n" +
                    "                                <input type=\"radio\" name=\"runMode\" id=\"runModenr2\" value=\"2\" ");
            
                                if (edit) {
                                        if (int.Parse(CurrentConfig["RunMode"].ToString()) == 2){
                                            Response.Write("checked");
                                        }
                                    } else if (int.Parse(Settings["DeploymentRunMode"].ToString()) == 2) {
                                        Response.Write("checked");
                                }
            
            __w.Write("/>\r\n                                <span><label for=\"runModenr2\">Scanning Credentials</label></span>\r\n" +
                    "                            </td>\r\n                        </tr>\r\n" +
                    "                        <tr class=\"runModeRow\">\r\n                            <td></td>\r\n" +
                    "                            <td colspan=\"2\">\r\n" +
                    "                                <input type=\"radio\" name=\"runMode\" id=\"runModenr3\" value=\"3\" ");
            
                                if (edit) {
                                        if (int.Parse(CurrentConfig["RunMode"].ToString()) == 3){
                                            Response.Write("checked");
                                        }
                                    } else if (int.Parse(Settings["DeploymentRunMode"].ToString()) == 3) {
                                        Response.Write("checked");
                                }
            
            __w.Write("/>\r\n                                <span><label for=\"runModenr3\">Currently Logged On</label></span>\r\n" +
                    "                            </td>\r\n                        </tr>\r\n" +
                    "                </table>\r\n            ");
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControl__control3() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.deployment_scheduleactions_aspx __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));

__ctrl.ResponseEncoding = "utf-8";
__ctrl.EnableViewState = false;
__ctrl.EnableEventValidation = false;
            this.InitializeCulture();

            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = this.__BuildControlForm1();
            __parser.AddParsedSubObject(@__ctrl1);

            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl2 = this.__BuildControl__control2();
            __parser.AddParsedSubObject(@__ctrl2);

            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl3 = this.__BuildControl__control3();
            __parser.AddParsedSubObject(@__ctrl3);
            
__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            
                if (Request["action"] == "loadSchedules") {
            
            __w.Write("\r\n\r\n\r\n\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        \r\n" +
                    "        window.tables[\"scheduleTbl\"] = MakeConfigtablesArray(\"#scheduleTbl\", \"ScheduleActions.aspx\", {\r\n" +
                    "            \"aoColumnDefs\": [\r\n            { \"fnRender\": function () {\r\n" +
                    "                    var temp = $(\"<div/>\");\r\n" +
                    "                    var link = $(\"<a/>\", { href: \'#\'}).addClass(\"editSchedule\");\r\n" +
                    "                    var img = $(\"<img />\", { src: \'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/edit.png\'}).addClass(\"left icon2\");\r\n                    img.appendTo(link);\r\n" +
                    "                    link.appendTo(temp);\r\n                    return temp.html();\r\n" +
                    "                }, \"aTargets\": [7]\r\n            }]\r\n" +
                    "        }, \"\", undefined, {cascadeCallback: function () {\r\n" +
                    "            $(\"#configBox\").load(\"ScheduleActions.aspx?action=loadConfigs\");\r\n" +
                    "        }})[\"scheduleTbl\"];\r\n        \r\n        $(\"#schedulesLink\").addClass(\"active\");\r\n    });\r\n\r\n" +
                    "    $(document).on(\'click\', \'.editSchedule\', function (event) {\r\n        event.preventDefault();\r\n" +
                    "        var scheduleId = $(this).parents().eq(1).children().eq(2).text();\r\n        StandardDialog(\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("deployment/ScheduleActions.aspx?action=editSchedule&scheduleID=\" + scheduleId, \"Edit Schedule\", function (data) {\r\n" +
                    "            var r = $.parseJSON(data);\r\n            if (r.Error) {\r\n" +
                    "                $(\".ui-dialog-buttonpane .verror\").remove();\r\n" +
                    "                $(\".ui-dialog-buttonpane\").prepend(\"<div style=\'float: left;\' class=\'verror\'>  <span class=\'rred\'>Error while saving:<br /> \" + r.Emsg + \"</span><br></div>\");\r\n\r\n" +
                    "                return false;\r\n            }\r\n            $(\"#scheduleContent\").load(\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("deployment/ScheduleActions.aspx?action=loadSchedules\");\r\n            return true;\r\n        });\r\n        \r\n" +
                    "    });\r\n</script>\r\n    <div>\r\n" +
                    "        <a rel=\"scheduleTbl\" class=\"AddForm btn\" title=\"Add Schedule\" href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("deployment/ScheduleActions.aspx?action=addSchedule\">\r\n            <img class=\"icon\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/plus.png\" />New Schedule </a>\r\n    </div>\r\n" +
                    "    <table id=\"scheduleTbl\" class=\"configtable smallTopMargin\">\r\n        <thead>\r\n" +
                    "            <tr class=\"tableHeader\">\r\n                <th>\r\n                </th>\r\n" +
                    "                <th>\r\n                    Schedule Name\r\n                </th>\r\n" +
                    "                <th class=\"dummy\">\r\n                </th>\r\n" +
                    "                <th>\r\n                    Starttime\r\n                </th>\r\n" +
                    "                <th>\r\n                    Execution Mode\r\n                </th>\r\n" +
                    "                <th>\r\n                    Execution\r\n                </th>\r\n" +
                    "                <th>\r\n                    Interval\r\n                </th>\r\n" +
                    "                <th>\r\n                </th>\r\n                <th>\r\n                </th>\r\n" +
                    "            </tr>\r\n        </thead>\r\n        <tbody>\r\n            ");
                         foreach (DataRow schedule in Schedules.Rows) {
            __w.Write("\r\n            <tr>\r\n                <td>\r\n                    <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/clock_yellow.png\" />\r\n                </td>\r\n                <td axis=\"Name\">");
            __w.Write(HttpUtility.HtmlEncode(HttpUtility.HtmlEncode(schedule["ScheduleName"])));
            __w.Write("</td>\r\n                <td class=\"dummy\" axis=\"ScheduleID\">");
            __w.Write(HttpUtility.HtmlEncode(schedule["ScheduleID"]));
            __w.Write("</td>\r\n                <td axis=\"StartTime\" class=\"lock\">");
            __w.Write(HttpUtility.HtmlEncode(HttpUtility.HtmlEncode(((DateTime)schedule["StartTime"]).ToString(LS.User.Current().DateTimeFormat))));
            __w.Write("</td>\r\n                <td axis=\"ExecutionMode\" class=\"lock\">");
            __w.Write(HttpUtility.HtmlEncode(schedule["ExecutionMode"]));
            __w.Write("</td>\r\n                <td axis=\"Execution\" class=\"lock\">\r\n                    ");
            
                    if (schedule["ExecutionMode"].ToString() == "Weekly"){
                        String weekdays = WeekIntToString(int.Parse(schedule["WeekDays"].ToString()));
                        if (weekdays != "") { Response.Write("Every " + weekdays); }
                    } else if (schedule["ExecutionMode"].ToString() == "Daily"){
                        Response.Write("Everyday");
                    } else if (schedule["ExecutionMode"].ToString() == "Monthly"){
                        String monthdays = MonthIntToString(int.Parse(schedule["MonthDays"].ToString()));
                        if (monthdays != "") { Response.Write("Every " + monthdays); }
                    } else if (schedule["ExecutionMode"].ToString() == "Interval"){
                        Response.Write("Starts on " + ((DateTime)schedule["StartTime"]).ToString(LS.User.Current().DateTimeFormat).Split(' ')[0]);
                    } else if (schedule["ExecutionMode"].ToString() == "Once"){
                        Response.Write("On " + ((DateTime)schedule["StartTime"]).ToString(LS.User.Current().DateTimeFormat).Split(' ')[0]);
                    }
                    
            __w.Write("\r\n                </td>\r\n                <td axis=\"Interval\" class=\"lock\">\r\n                    ");
            
                    if (schedule["ExecutionMode"].ToString() != "Once" && schedule["Interval"].ToString() != "0"){
                        if (schedule["ExecutionMode"].ToString() != "Interval") {
                        long ticks = long.Parse(schedule["Interval"].ToString());
                        TimeSpan time = new TimeSpan(ticks);
                        int hrs = time.Hours;
                        if (hrs != 0){
                             Response.Write("Every " + hrs + " hours");
                        } else { Response.Write("None"); }
                        } else {
                            String timespanStr = IntervalTicksToString(long.Parse(schedule["Interval"].ToString()));
                            Response.Write("Every " + timespanStr);
                        }
                    } else {
                        Response.Write("None");
                    }
                    
            __w.Write("\r\n                </td>\r\n                <td>\r\n                </td>\r\n                <td>\r\n" +
                    "                    <a href=\"#\" rel=\"delSchedule\" class=\"table-action-deletelink\">\r\n" +
                    "                        <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/delete16.png\" class=\"left icon2\" /></a>\r\n                </td>\r\n            </tr>\r\n            ");
                         }
            __w.Write("\r\n            <tr class=\"dummy\">\r\n                <td>\r\n                    <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/clock_yellow.png\" />\r\n                </td>\r\n                <td axis=\"Name\"></td>\r\n" +
                    "                <td class=\"dummy\" axis=\"ScheduleID\"></td>\r\n" +
                    "                <td axis=\"StartTime\" class=\"lock\"></td>\r\n" +
                    "                <td axis=\"ExecutionMode\" class=\"lock\"></td>\r\n" +
                    "                <td axis=\"Execution\" class=\"lock\"></td>\r\n" +
                    "                <td axis=\"Interval\" class=\"lock\"></td>\r\n                <td></td>\r\n" +
                    "                <td>\r\n                    <a href=\"#\" rel=\"delSchedule\" class=\"table-action-deletelink\">\r\n" +
                    "                        <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/delete16.png\" class=\"left icon2\" /></a>\r\n                </td>\r\n            </tr>\r\n" +
                    "        </tbody>\r\n    </table>\r\n");
            
                }
                else if (Request["action"] == "addSchedule" || Request["action"] == "editSchedule") {
                    if (!IsPostBack) {
            
            __w.Write("\r\n    <script type=\"text/javascript\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/jquery-ui.multidatespicker.js\"></script>\r\n    <script type=\"text/javascript\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/jquery-ui-timepicker-addon.js.aspx?");
            __w.Write(HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\"></script>\r\n    <script type=\"text/javascript\">\r\n        \r\n" +
                    "        $(document).ready(function () {\r\n\r\n            initDatePicker();\r\n" +
                    "            initMonthDayPicker();\r\n         \r\n            ");
                        if (Request["action"] == "editSchedule") {
            __w.Write("\r\n            setWeekdays();          //Set weekdayHdn values\r\n" +
                    "            setDailyIntervals();    //Set interval radiobuttons\r\n" +
                    "            setCalendarDays();      //Set days in calender\r\n" +
                    "            setStartTime();         //Set startDate\r\n            ");
                        } else {
            __w.Write("\r\n            setLinkedRadioButtons($(\".onceRbtn\")); \r\n" +
                    "            $(\'input[name=\"interval\"]\').prop(\'disabled\', true);\r\n" +
                    "            $(\'input[name=\"interval\"]\').addClass(\"disabled\");\r\n            ");
                    }
            __w.Write("\r\n\r\n            $(\".spinner\").spinner();\r\n            $(\".spinner\").numeric();\r\n" +
                    "            $(\".spinner\").bind(\"keydown\", function (event) {\r\n" +
                    "                event.preventDefault();\r\n            });\r\n\r\n" +
                    "            $(\'#datepicker\').bind(\"paste\", function (e) {\r\n" +
                    "                    e.preventDefault();\r\n            });\r\n            \r\n" +
                    "            $(\"#modeHdn\").val($(\"#executionDrp\").val());\r\n        \r\n" +
                    "            setTypeForm($(\"#executionDrp\").find(\":selected\").attr(\"ref\"), $(\".typeSection\"));\r\n" +
                    "        });\r\n\r\n        $(\".day\").on(\"click\", function () {\r\n" +
                    "            setWeekDay($(this));\r\n" +
                    "            $(\"#weekDaysHdn\").val(getWeekdays().toString());\r\n        });\r\n\r\n" +
                    "        $(\"#executionDrp\").on(\'change\', function () {\r\n" +
                    "            setTypeForm($(\"#executionDrp option:selected\").attr(\"ref\"), $(\".typeSection\"));\r\n" +
                    "            $(\"#modeHdn\").val($(this).val());\r\n        });\r\n    \r\n" +
                    "        $(document).on(\"change\", \'input.executeTimes\', function() {\r\n" +
                    "            setLinkedRadioButtons($(this));\r\n        });\r\n\r\n\r\n        ");
                        if (Request["action"] == "editSchedule") { 
            __w.Write("\r\n        function setStartTime() {\r\n            $(\'#datepicker\').datepicker({ dateFormat: \'");
            __w.Write(LS.User.Current().JDateFormat);
            __w.Write("\', firstDay: \'");
            __w.Write(LS.User.Current().Firstdayofweek);
            __w.Write("\' });\r\n            var date = new moment(\"");
            __w.Write(((DateTime)CurrentSchedule["StartTime"]).ToString(LS.User.Current().DateTimeFormat));
            __w.Write("\", \"");
            __w.Write(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.TIME24, true, true, false).Replace("d", "D"));
            __w.Write("\");\r\n            $(\'#datepicker\').val(date.format(\"");
            __w.Write(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.TIME24, true, true, false).Replace("d", "D"));
            __w.Write("\"));\r\n            $(\"#ui-datepicker-div\").addClass(\"timepicker\");         //Class for styling \r\n" +
                    "        }\r\n\r\n        function setWeekdays() {\r\n            ");
                List<int> weekdays = new List<int>();
                                int bits = int.Parse(CurrentSchedule["WeekDays"].ToString());
                                weekdays = bitIntToNumbers(bits); 
            __w.Write("\r\n            \r\n            $(\"#weekDaysHdn\").val(\"");
            __w.Write(HttpUtility.HtmlEncode(String.Join(" ,", weekdays.ToArray())));
            __w.Write("\");\r\n        }\r\n        \r\n        function setDailyIntervals() {\r\n            ");
                long ticks = long.Parse(CurrentSchedule["Interval"].ToString());
                            TimeSpan time = new TimeSpan(ticks);
                            int hrs = time.Hours; 
            __w.Write("\r\n            switch (\"");
            __w.Write(HttpUtility.HtmlEncode(CurrentSchedule["ExecutionMode"]));
            __w.Write("\") {\r\n            case \"Daily\":\r\n                ");
                            if (hrs == 0) { 
            __w.Write("\r\n                setLinkedRadioButtons($(\".onceRbtn\")); \r\n                ");
                                                           } else { 
            __w.Write("\r\n                setLinkedRadioButtons($(\".multiRbtn[ref=\'DayInterval\'], .onceRbtn:not(.dayInterval)\"));\r\n" +
                    "                $(\"select[name=\'DayInterval\']\").val(");
            __w.Write(HttpUtility.HtmlEncode(hrs));
            __w.Write(");\r\n                ");
                          } 
            __w.Write("\r\n                break;\r\n            case \"Weekly\":\r\n                ");
                            if (hrs == 0) { 
            __w.Write("\r\n                setLinkedRadioButtons($(\".onceRbtn\")); \r\n                ");
                                                           } else { 
            __w.Write("\r\n                setLinkedRadioButtons($(\".multiRbtn[ref=\'WeekInterval\'], .onceRbtn:not(.weekInterval)\"));\r\n" +
                    "                $(\"select[name=\'WeekInterval\']\").val(");
            __w.Write(HttpUtility.HtmlEncode(hrs));
            __w.Write(");\r\n                ");
                          } 
            __w.Write("\r\n                break;\r\n            case \"Monthly\":\r\n                ");
                            if (hrs == 0) { 
            __w.Write("\r\n                setLinkedRadioButtons($(\".onceRbtn\")); \r\n                ");
                                                           } else { 
            __w.Write("\r\n                setLinkedRadioButtons($(\".multiRbtn[ref=\'MonthInterval\'], .onceRbtn:not(.monthInterval)\"));\r\n" +
                    "                $(\"select[name=\'MonthInterval\']\").val(");
            __w.Write(HttpUtility.HtmlEncode(hrs));
            __w.Write(");\r\n                ");
                          } 
            __w.Write("\r\n                break;\r\n            default:\r\n" +
                    "                setLinkedRadioButtons($(\".onceRbtn\"));  \r\n            }  \r\n        }\r\n        \r\n" +
                    "        function setCalendarDays() {\r\n            var days = new Array();\r\n            ");
                 int monthbits = int.Parse(CurrentSchedule["MonthDays"].ToString());
                            List<int> monthdays = bitIntToNumbers(monthbits);
                             foreach (int day in monthdays){ 
            __w.Write("\r\n            days.push(new Date(\'03/\'+");
            __w.Write(HttpUtility.HtmlEncode(day));
            __w.Write("+\'/2015\'));\r\n            ");
                            } 
            __w.Write("\r\n            \r\n            $(\"#daysHdn\").val(\"");
            __w.Write(HttpUtility.HtmlEncode(String.Join(" ,", monthdays.ToArray())));
            __w.Write("\");\r\n            \r\n            if(days.length != 0){\r\n" +
                    "                $(\'#dayPicker\').multiDatesPicker(\'addDates\', days);\r\n            }\r\n        }\r\n        \r\n        ");
                        }
            __w.Write("\r\n    \r\n        function initDatePicker() {\r\n            var format = \"");
            __w.Write(LS.User.Current().DateTimeFormat);
            __w.Write("\";\r\n            var dateFormat = format.replace(\"yyyy\", \"yy\");\r\n" +
                    "            dateFormat = dateFormat.replace(\"MM\", \"mm\");\r\n" +
                    "            dateFormat = dateFormat.split(\' \')[0];\r\n" +
                    "            var timeFormat = format.split(\' \')[1];\r\n\r\n" +
                    "            $(\"#datepicker\").datetimepicker({\r\n                dateFormat: dateFormat,\r\n" +
                    "                timeFormat: timeFormat,\r\n                ampm: true,\r\n                firstDay: \'");
            __w.Write(LS.User.Current().Firstdayofweek);
            __w.Write("\',\r\n                stepSecond: 1\r\n            });\r\n            var date = new moment(\"");
            __w.Write(DateTime.Now.AddDays(1).ToString(LS.User.Current().DateTimeFormat));
            __w.Write("\", \"");
            __w.Write(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.TIME24, true, true, false).Replace("d", "D"));
            __w.Write("\");\r\n            $(\'#datepicker\').val(date.format(\"");
            __w.Write(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.TIME24, true, true, false).Replace("d", "D"));
            __w.Write("\"));\r\n        }\r\n    \r\n        function initMonthDayPicker() {\r\n" +
                    "            $(\"#dayPicker\").multiDatesPicker(\r\n            {   defaultDate: \'03/01/2015\',\r\n" +
                    "                onSelect: function () {\r\n" +
                    "                    var dates = $(\'#dayPicker\').multiDatesPicker(\'getDates\', \'object\');\r\n" +
                    "                    var days = new Array();\r\n                    $.each(dates, function () {\r\n" +
                    "                        var temp = new Date(this);\r\n                        var day = temp.getDate();\r\n" +
                    "                        days.push(day);\r\n                    });\r\n" +
                    "                    $(\"#daysHdn\").val(days.toString());\r\n                }\r\n            });\r\n        }\r\n\r\n" +
                    "        function setWeekDay(dayElement) {\r\n            if (dayElement.is(\".selectedDay\")) {\r\n" +
                    "                dayElement.removeClass(\"selectedDay\");\r\n            } else {\r\n" +
                    "                dayElement.addClass(\"selectedDay\");\r\n            }\r\n        }\r\n\r\n" +
                    "        function getWeekdays() {\r\n            var days = new Array();\r\n" +
                    "            $.each($(\".selectedDay\").children(), function () {\r\n" +
                    "                days.push($(this).attr(\"value\"));\r\n            });\r\n            return days;\r\n        }\r\n\r\n" +
                    "    </script>\r\n<div class=\"smallGeneralMargin\" id=\"scheduleDialogContent\">\r\n    ");
parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n</div>\r\n");
            
                    }
                }
                else if (Request["action"] == "loadConfigServers") {
            
            __w.Write("\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n" +
                    "            window.setInterval(function () {\r\n" +
                    "                $(\"#configBox\").load(\"ScheduleActions.aspx?action=loadConfigs\");\r\n" +
                    "            }, 30000);\r\n        });\r\n    </script>\r\n    <div id=\"configBox\">");
                                          Server.Execute("ScheduleActions.aspx?action=loadConfigs"); 
            __w.Write("</div>\r\n    ");
            
                }
                
                else if (Request["action"] == "loadConfigs") {
            
            __w.Write("\r\n            <script type=\"text/javascript\">\r\n                $(document).ready(function () {\r\n\r\n" +
                    "                    window.tables[\"configTbl\"] = MakeConfigtablesArray(\"#configTbl\", \"ScheduleActions.aspx\", {\r\n" +
                    "                        \"aoColumnDefs\": [\r\n" +
                    "                            { \"fnRender\": function (data) {\r\n" +
                    "                                    var temp = $(\"<div/>\");\r\n" +
                    "                                    var checkbox = $(\"<input/>\", {type:\"checkbox\"});\r\n" +
                    "                                    checkbox.attr(\"title\", \"enabled\");\r\n" +
                    "                                    checkbox.addClass(\"enabled\");\r\n" +
                    "                                    if(data.aData[15] == \"True\") {\r\n" +
                    "                                        checkbox.attr(\"checked\", \"checked\");\r\n" +
                    "                                    }\r\n" +
                    "                                    checkbox.appendTo(temp);\r\n" +
                    "                                    return temp.html();  \r\n" +
                    "                                }, \"aTargets\": [14]\r\n" +
                    "                            },\r\n" +
                    "                            { \"fnRender\": function (data) {\r\n" +
                    "                                    var enabled = data.aData[15] == \"True\";\r\n" +
                    "                                    var temp = $(\"<div/>\");\r\n" +
                    "                                    var link = $(\"<a/>\", { title: \"Deploy Now\", href: \"#\" }).addClass(\'executeNow btn scannow scanbtn\');\r\n" +
                    "                                    if (!enabled) link.addClass(\'disabledBtn\');\r\n" +
                    "                                    var img = $(\"<img/>\", { src: \'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/action.png\'});\r\n" +
                    "                                    link.css(\"width\",\"85px\");\r\n" +
                    "                                    img.css(\"width\",\"10px\");\r\n" +
                    "                                    img.appendTo(link);\r\n" +
                    "                                    link.append(\"Deploy Now\");\r\n" +
                    "                                    link.appendTo(temp);\r\n" +
                    "                                    return temp.html();\r\n" +
                    "                                }, \"aTargets\": [17]\r\n" +
                    "                            },\r\n" +
                    "                            { \"fnRender\": function () {\r\n" +
                    "                                    var temp = $(\"<div/>\");\r\n" +
                    "                                    var link = $(\"<a/>\", { href: \'#\'}).addClass(\'editConfig\');\r\n" +
                    "                                    var img = $(\"<img/>\", { src: \'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/edit.png\'}).addClass(\'left icon2\');\r\n" +
                    "                                    img.appendTo(link);\r\n" +
                    "                                    link.appendTo(temp);\r\n" +
                    "                                    return temp.html();\r\n" +
                    "                                }, \"aTargets\": [18]\r\n" +
                    "                            },\r\n" +
                    "                            {\r\n" +
                    "                                \"fnRender\": function() {\r\n" +
                    "                                    var temp = $(\"<div/>\");\r\n" +
                    "                                    var link = $(\"<a/>\", { href: \'#\', rel: \'delConfig\'}).addClass(\'table-action-deletelink\');\r\n" +
                    "                                    var img = $(\"<img/>\", { src: \'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/delete16.png\'}).addClass(\'left icon2\');\r\n" +
                    "                                    img.appendTo(link);\r\n" +
                    "                                    link.appendTo(temp);\r\n" +
                    "                                    return temp.html();\r\n" +
                    "                                }, \"aTargets\": [19]\r\n" +
                    "                            }\r\n" +
                    "                        ],\r\n" +
                    "                        \"shareFilledIn\" : \"");
            __w.Write(HttpUtility.HtmlEncode(LS.CF.DeploymentActions.IsShareFilledIn()));
            __w.Write("\".toLowerCase()\r\n                    },\"\",function() {\r\n" +
                    "                        $(\"#configBox\").load(\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("deployment/ScheduleActions.aspx?action=loadConfigs\");\r\n" +
                    "                    })[\"configTbl\"];\r\n                    \r\n                    \r\n" +
                    "                    $(document).on(\'click\', \'.executeNow\', function (event) {\r\n" +
                    "                        event.preventDefault();\r\n" +
                    "                        if(!$(this).is(\".disabledBtn\")) {\r\n" +
                    "                            if (\"");
            __w.Write(LS.CF.DeploymentActions.IsShareFilledIn());
            __w.Write("\".toLowerCase() == \"true\") {\r\n" +
                    "                                var row = $(this).parents().eq(1);\r\n" +
                    "                                var configID = row.children().eq(3).text();\r\n" +
                    "                                var packageID = row.children().eq(1).text();\r\n" +
                    "                                var runMode = row.children().eq(16).text();\r\n" +
                    "                                executeNow(configID, packageID, runMode);\r\n" +
                    "                            } else {\r\n" +
                    "                                CustomAlert(\"Provide an account with read-execute rights only on the shared folder.<br/>Using an administrator account is a severe security risk!<br/>This password will be accessible to all users. Click <a href=\'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("deployment/packageshares.aspx\'>here</a> to enter the details.\", \"Warning\", \"warning\");\r\n" +
                    "                            }\r\n                        }\r\n                    });\r\n\r\n" +
                    "                    $(\'.editConfig\').on(\'click\', function (event) {\r\n\r\n" +
                    "                        event.preventDefault();\r\n" +
                    "                        var configId = $(this).parents().eq(1).children().eq(3).text();\r\n" +
                    "                        StandardDialog(\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("deployment/ScheduleActions.aspx?action=editConfig&configID=\" + configId, \"Edit Package Configuration\", function (data) {\r\n" +
                    "                            var r = $.parseJSON(data);\r\n" +
                    "                            if (r.Error) {\r\n" +
                    "                                $(\".ui-dialog-buttonpane .verror\").remove();\r\n" +
                    "                                $(\".ui-dialog-buttonpane\").prepend(\"<div style=\'float: left;\' class=\'verror\'>  <span class=\'rred\'>Error while saving:<br /> \" + r.Emsg + \"</span><br></div>\");\r\n\r\n" +
                    "                                return false;\r\n" +
                    "                            }\r\n" +
                    "                            $(\"#configBox\").load(\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("deployment/ScheduleActions.aspx?action=loadConfigs\");\r\n" +
                    "                            return true;\r\n                        });\r\n\r\n                    });\r\n                    \r\n" +
                    "                    $(\".enabled\").on(\"change\", function() {\r\n" +
                    "                        var row = $(this).parents().eq(1);\r\n" +
                    "                        var executionPlan = row.children().eq(6).html();\r\n" +
                    "                        var img = row.children().eq(0).find(\"img\");\r\n" +
                    "                        var deployNowBtn = row.find(\".executeNow\");\r\n" +
                    "                        if ($(this).is(\":checked\")) {\r\n" +
                    "                            row.removeClass(\"disabledRow\");\r\n" +
                    "                            deployNowBtn.removeClass(\"disabledBtn\");\r\n" +
                    "                            if(executionPlan != \"After Scanning\"){\r\n" +
                    "                                img.attr(\"src\", \"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/stopwatch.png\");\r\n                            }else{\r\n" +
                    "                                img.attr(\"src\", \"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/magnifier.png\");\r\n                            }\r\n                        }else {\r\n" +
                    "                            row.addClass(\"disabledRow\");\r\n" +
                    "                            deployNowBtn.addClass(\"disabledBtn\");\r\n" +
                    "                            if(executionPlan != \"After Scanning\"){\r\n" +
                    "                                img.attr(\"src\", \"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/stopwatch_disabled.png\");\r\n                            }else{\r\n" +
                    "                                img.attr(\"src\", \"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/noMagnifier.png\");\r\n                            }\r\n                        }\r\n" +
                    "                    });\r\n                    \r\n" +
                    "                    $(\".showLastExecuted\").on(\"click\", function(e) {\r\n" +
                    "                        e.preventDefault();\r\n" +
                    "                        var id = $(this).parents().eq(1).children().eq(3).html();\r\n" +
                    "                        Standardpopup(\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("deployment/ScheduleActions.aspx?action=showLastExecuted&configID=\"+id,\"Last Executed\", undefined,\"350px\");\r\n" +
                    "                    });\r\n\r\n                });\r\n                \r\n" +
                    "                function executeNow(configId, packageID, runMode) {\r\n" +
                    "                    if(!$(this).is(\".disabledBtn\")) {\r\n" +
                    "                        if(\"");
            __w.Write(HttpUtility.HtmlEncode(LS.CF.DeploymentActions.IsShareFilledIn()));
            __w.Write("\".toLowerCase() == \"true\"){\r\n" +
                    "                            StandardDialog(\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("deployment/ScheduleActions.aspx?action=addConfig&source=config&packageID=\" + packageID + \"&configID=\" + configId + \"&runMod=\" + runMode, \"Deploy\", function (data) {\r\n" +
                    "                                var r = $.parseJSON(data);\r\n" +
                    "                                if (r.Error) {\r\n" +
                    "                                    $(\".ui-dialog-buttonpane .verror\").remove();\r\n" +
                    "                                    $(\".ui-dialog-buttonpane\").prepend(\"<div style=\'float: left;\' class=\'verror\'>  <span class=\'rred\'>Error while saving:<br /> \" + r.Emsg + \"</span><br></div>\");\r\n" +
                    "                                    return false;\r\n" +
                    "                                } else {\r\n" +
                    "                                    return true;\r\n" +
                    "                                }\r\n" +
                    "                            },undefined,undefined,\"Are you sure you want to deploy this package?\");\r\n" +
                    "                        }else{\r\n" +
                    "                            CustomAlert(\"Provide an account with read-execute rights only on the shared folder.<br/>Using an administrator account is a severe security risk!<br/>This password will be accessible to all users. Click <a href=\'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("deployment/packageshares.aspx\'>here</a> to enter the details.\",\"Warning\",\"warning\");\r\n" +
                    "                        }\r\n                    }\r\n                }\r\n        \r\n" +
                    "            </script>\r\n            <div>\r\n" +
                    "                <a rel=\"configTbl\" class=\"AddForm btn addConfig\" title=\"Add Deployment Configuration\" href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("deployment/ScheduleActions.aspx?action=addConfig\">\r\n                    <img class=\"icon\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/plus.png\" />New Deployment Configuration \r\n                </a>\r\n            </div>\r\n" +
                    "            <table id=\"configTbl\" class=\"configtable smallTopMargin\">\r\n" +
                    "                <thead>\r\n                    <tr class=\"tableHeader\">\r\n" +
                    "                        <th></th>\r\n                        <th class=\"dummy\"></th>\r\n" +
                    "                        <th>Package</th>\r\n                        <th class=\"dummy\"></th>\r\n" +
                    "                        <th>Assets</th>\r\n                        <th>Destination</th>\r\n" +
                    "                        <th>Execution Plan</th>\r\n                        <th>Wake On Lan</th>\r\n" +
                    "                        <th>Boot Time</th>\r\n                        <th>Last Execution</th>\r\n" +
                    "                        <th>Creator</th>\r\n                        <th>Creation Date</th>\r\n" +
                    "                        <th>Last Modifier</th>\r\n                        <th>Modification Date</th>\r\n" +
                    "                        <th>Enable</th>\r\n                        <th class=\"dummy\"></th>\r\n" +
                    "                        <th class=\"dummy\"></th>\r\n                        <th></th>\r\n" +
                    "                        <th></th>\r\n                        <th></th>\r\n" +
                    "                    </tr>\r\n                </thead>\r\n                <tbody>\r\n                    ");
                     foreach (DataRow config in Configs.Rows) {
            __w.Write("\r\n                    <tr ");
if (!bool.Parse(config["Enabled"].ToString())){ Response.Write("class=\"disabledRow\""); }
            __w.Write(">\r\n                        <td>");
                          if ((bool)config["Enabled"]){ 
                            if (!(bool)config["DeployAfterScan"]){
            __w.Write("<img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/stopwatch.png\" />");
                                                                                                  } else { 
            __w.Write("<img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/magnifier.png\" />");
                                                                                                 } 
                          } else {
                            if (!(bool)config["DeployAfterScan"]){
            __w.Write("<img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/stopwatch_disabled.png\" />");
                                                                                                           } else { 
            __w.Write("<img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/noMagnifier.png\" />");
                                                                                                        } 
                          }
            __w.Write("</td>\r\n                        <td class=\"dummy\" axis=\"PackageID\" >");
            __w.Write(HttpUtility.HtmlEncode(config["PackageID"]));
            __w.Write("</td>\r\n                        <td axis=\"Package\" class=\"lock\" style=\"max-width: 250px;text-overflow: ellipsis; overflow: hidden\">");
            __w.Write(HttpUtility.HtmlEncode(config["PackageName"]));
            __w.Write("</td>\r\n                        <td axis=\"ID\" class=\"dummy\" >");
            __w.Write(HttpUtility.HtmlEncode(config["ConfigID"]));
            __w.Write("</td>\r\n                        ");
                           String description = "";
                           if ((int)config["LinkType"] == 0) {
                               description = config["Reporttitle"].ToString();
                           } else if ((int)config["LinkType"] == 1) {
                               description = config["AssetGroup"].ToString();
                           } else if ((int)config["LinkType"] == 2) {
                               
                               description = string.Join(", ", SelectedAssets[int.Parse(config["ConfigID"].ToString())].ToArray());
                               
                           } 
            __w.Write("\r\n                        <td class=\"lock\" style=\"max-width: 200px; overflow: hidden; text-overflow: ellipsis;\"><span title=\"");
            __w.Write(HttpUtility.HtmlEncode(description));
            __w.Write("\">");
            __w.Write(HttpUtility.HtmlEncode(description));
            __w.Write("</span></td>\r\n                        <td axis=\"AssetCollection\" class=\"lock\">");
                                                   if ((int)config["LinkType"] == 0) { Response.Write("Report"); }
                                                  else if ((int)config["LinkType"] == 1) { Response.Write("Group"); }
                                                  else if ((int)config["LinkType"] == 2) { Response.Write("Selection");} 
            __w.Write("</td>\r\n                        <td axis=\"Schedule\" class=\"lock\">");
                                         if (!(bool)config["DeployAfterScan"]) { Response.Write(HttpUtility.HtmlEncode(config["ScheduleName"])); }
                                         else { Response.Write("After Scanning");} 
            __w.Write("</td>\r\n                        <td axis=\"WakeOnLan\" class=\"lock\">");
            __w.Write(HttpUtility.HtmlEncode(config["WOL"].ToString().ToLower() == "true" ? "Yes" : "No"));
            __w.Write("</td>\r\n                        <td axis=\"WakeOnLanTime\" class=\"lock\">");
            __w.Write(HttpUtility.HtmlEncode(config["WOLTime"]));
            __w.Write(" ");
                                                                   if (config["WOLTime"] != DBNull.Value) { Response.Write("min"); }
            __w.Write("</td>\r\n                        <td class=\"lock\">");
                           if (ScanningServers.Rows.Count == 1) {
                                     if (Execution[config["ConfigID"].ToString()] != DateTime.MinValue){
                                       Response.Write(HttpUtility.HtmlEncode(Execution[config["ConfigID"].ToString()].ToString(LS.User.Current().DateTimeFormat)));   
                                     } else {
                                       Response.Write("Not Executed");
                                     }
                                   } else if (ScanningServers.Rows.Count > 1) {
                                       Response.Write("<a style='color:#0084B4' class='showLastExecuted' href='#'>" +
                                                      "<img src='" + LS.General.PathPrefix() + "images/list.png' style='display: inline-block;margin:0px 3px;'/>" +
                                                            "<span style='vertical-align: bottom;'>Show List</span></a>");
                                   } else {
                                       Response.Write("Error");
                                   }
            __w.Write("\r\n                        </td>\r\n                        <td axis=\"Creator\" class=\"lock\" >");
            __w.Write(HttpUtility.HtmlEncode(HttpUtility.HtmlEncode(config["Creator"])));
            __w.Write("</td>\r\n                        <td axis=\"CreationDate\" class=\"lock\" >");
            __w.Write(HttpUtility.HtmlEncode(HttpUtility.HtmlEncode(((DateTime)config["CreationDate"]).ToString(LS.User.Current().DateTimeFormat))));
            __w.Write("</td>\r\n                        <td axis=\"Modifier\" class=\"lock\" >");
            __w.Write(HttpUtility.HtmlEncode(HttpUtility.HtmlEncode(config["Modifier"].ToString())));
            __w.Write("</td>\r\n                        <td axis=\"ModificationDate\" class=\"lock\" >");
                                                     if (config["ModificationDate"].ToString() != "") { Response.Write(HttpUtility.HtmlEncode(((DateTime)config["ModificationDate"]).ToString(LS.User.Current().DateTimeFormat))); }
            __w.Write("</td>\r\n                        <td></td>\r\n                        <td class=\"dummy\">");
            __w.Write(HttpUtility.HtmlEncode(config["Enabled"]));
            __w.Write("</td>\r\n                        <td class=\"dummy\">");
            __w.Write(HttpUtility.HtmlEncode(config["RunMode"]));
            __w.Write("</td>\r\n                        <td></td>\r\n                        <td></td>\r\n" +
                    "                        <td></td>\r\n                    </tr>\r\n                    ");
                     }
            __w.Write("\r\n                    <tr class=\"dummy\">\r\n                        <td></td>\r\n" +
                    "                        <td class=\"dummy\" axis=\"PackageID\"></td>\r\n" +
                    "                        <td axis=\"Package\" class=\"lock\"></td>\r\n" +
                    "                        <td class=\"dummy\" axis=\"ID\"></td>\r\n" +
                    "                        <td class=\"lock\" style=\"max-width: 200px; overflow: hidden; text-overflow: ellipsis;\"></td>\r\n" +
                    "                        <td axis=\"AssetCollection\" class=\"lock\"></td>\r\n" +
                    "                        <td axis=\"Schedule\" class=\"lock\"></td>\r\n" +
                    "                        <td axis=\"WakeOnLan\" class=\"lock\"></td>\r\n" +
                    "                        <td axis=\"WakeOnLanTime\" class=\"lock\"></td>\r\n" +
                    "                        <td class=\"lock\"></td>\r\n" +
                    "                        <td axis=\"Creator\" class=\"lock\" ></td>\r\n" +
                    "                        <td axis=\"CreationDate\" class=\"lock\" ></td>\r\n" +
                    "                        <td axis=\"Modifier\" class=\"lock\" ></td>\r\n" +
                    "                        <td axis=\"ModificationDate\" class=\"lock\" ></td>\r\n" +
                    "                        <td></td>\r\n                        <td class=\"dummy\"></td>\r\n" +
                    "                        <td class=\"dummy\"></td>\r\n                        <td></td>\r\n" +
                    "                        <td></td>\r\n                        <td></td>\r\n" +
                    "                    </tr>\r\n                </tbody>\r\n            </table>\r\n    \r\n           ");
            
                }
                else if (Request["action"] == "addConfig" || Request["action"] == "editConfig") {
                    if (!IsPostBack) {
                        bool edit = Request["action"] == "editConfig";
            __w.Write("\r\n        <script type=\"text/javascript\">\r\n            $(document).ready(function() {\r\n" +
                    "                $(\".numeric\").numeric();\r\n                $(\".numeric\").spinner();\r\n" +
                    "                \r\n                ");
                            if (!edit || (edit && !bool.Parse(CurrentConfig["WOL"].ToString()))) { 
            __w.Write("\r\n                $(\"#bootTimeSpn\").spinner(\"disable\");\r\n                ");
                            } 
                             if (!edit) {
            __w.Write("\r\n                $(\"#assetGroupDrp\").show();\r\n                ");
                            } else if (edit) {
                                if (CurrentConfig["LinkType"].ToString() == "0") {
            __w.Write("\r\n                $(\"#reportDrp\").show();\r\n                ");
                                } else if (CurrentConfig["LinkType"].ToString() == "1") {
            __w.Write("\r\n                $(\"#assetGroupDrp\").show();\r\n                ");
                                } else if (CurrentConfig["LinkType"].ToString() == "2") {
            __w.Write("\r\n                $(\"#assetsbox\").show();\r\n                $(\"#selectedAssetsBox\").show();\r\n                ");
                                }
                            }
                            if (Request["source"] == "package" || Request["source"] == "config") {
                                   if (int.Parse(Request["RunMod"]) != -1){
            __w.Write("\r\n                $(\".runModeRow\").hide();\r\n                ");
                                   } 
                            } else if (Packages.Rows.Count != 0 && int.Parse(Packages.Rows[0]["RunMode"].ToString()) != -1) { 
            __w.Write("\r\n                $(\".runModeRow\").hide();\r\n                ");
                            }
            __w.Write("\r\n                $(\".info\").tooltip();\r\n            });\r\n            \r\n" +
                    "            var ready = true;\r\n            \r\n" +
                    "            $(\"#addAssetsBtn\").on(\'click\', function () {\r\n" +
                    "                StandardAppendDialog(\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("deployment/ScheduleActions.aspx?action=addassets&selectedAssets&assettype=");
            __w.Write(HttpUtility.HtmlEncode(-1));
            __w.Write("\", \"Add Assets\", function(parameters) {\r\n" +
                    "                    var selectedAssetTbl = $(\"#selectedAssetsTbl\");\r\n" +
                    "                    selectedAssetTbl.empty();\r\n" +
                    "                    $(\"#selectedAssets\").val($(\"#tempSelectedAssets\").val());\r\n" +
                    "                    var selectedAssets = $(\"#tempSelectedAssets\").val() != \"\" ? JSON.parse($(\"#tempSelectedAssets\").val()) : new Object();\r\n" +
                    "                    if(Object.keys(selectedAssets).length != 0){\r\n" +
                    "                        var assetIDs = new Array();\r\n" +
                    "                        $.each(Object.keys(selectedAssets),function () {\r\n" +
                    "                            assetIDs.push(this.toString().replace(\"asset_\",\"\"));\r\n" +
                    "                            selectedAssetTbl.append(\"<tr><td style=\'display:none\'>\"+this+\"</td><td style=\'width:16px\'><img src=\'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/windows16.png\' class=\'icon\'></td><td class=\'selected\'>\"+selectedAssets[this]+\"</td></tr>\");\r\n" +
                    "                        });\r\n" +
                    "                        $(\"#selectedAssetIds\").val(assetIDs.join(\",\"));\r\n" +
                    "                        $(\"#selectedAssetsBox\").show();\r\n" +
                    "                    }else{\r\n" +
                    "                        $(\"#selectedAssetIds\").val(\"\");\r\n" +
                    "                        $(\"#selectedAssetsBox\").hide();\r\n" +
                    "                    }\r\n                }); \r\n            });\r\n\r\n" +
                    "            $(\'input[name=\"assetType\"]\').on(\'change\', function () {\r\n" +
                    "                var fieldname = $(this).attr(\"ref\");\r\n                \r\n" +
                    "                if(ready) {\r\n" +
                    "                    var visibles = $(\".assetSelector\").filter(function () {\r\n" +
                    "                        if ($(this).css(\"display\") != \"none\") {\r\n" +
                    "                            return true;\r\n" +
                    "                        } else {\r\n" +
                    "                            return false;\r\n" +
                    "                        }\r\n                    });\r\n                    \r\n" +
                    "                    if(visibles.length != 0) {\r\n" +
                    "                        visibles.hide();\r\n" +
                    "                        $(\"#\" + fieldname).show(); \r\n" +
                    "                    }\r\n                }\r\n            });\r\n            \r\n" +
                    "            $(\'#packageDrp\').on(\'change\', function () {\r\n" +
                    "                $.post(\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("deployment/DeploymentActions.aspx?action=GetPackageRunMode&PackageID=\"+$(this).val(),function(result) {\r\n" +
                    "                    if(result != \"-1\") {\r\n" +
                    "                        $(\".runModeRow\").hide();\r\n" +
                    "                    }else {\r\n" +
                    "                        $(\".runModeRow\").show();\r\n" +
                    "                    }\r\n                });\r\n            });\r\n\r\n" +
                    "            $(\"#WOLChk\").on(\'change\',function () {\r\n" +
                    "                if ($(this).is(\":checked\")) {\r\n" +
                    "                    $(\"#bootTimeSpn\").spinner(\"enable\");\r\n" +
                    "                } else {\r\n" +
                    "                    $(\"#bootTimeSpn\").spinner(\"disable\");\r\n" +
                    "                }\r\n            });\r\n            \r\n" +
                    "            $(\"[name=\'retry\']\").on(\"change\", radioButtonSwap);\r\n            \r\n" +
                    "            $(\"[name=\'executionPlan\']\").on(\"change\", radioButtonSwap);\r\n            \r\n" +
                    "            function radioButtonSwap() {\r\n" +
                    "                var clickedRbtnId = $(this).attr(\"id\");\r\n" +
                    "                var buttonGroup = $(\"input[name=\'\" + $(this).attr(\"name\") + \"\']\");\r\n" +
                    "                $.each(buttonGroup, function () {\r\n" +
                    "                    var id = $(this).attr(\"id\");\r\n" +
                    "                    $(\"[ref=\'\" + id + \"\']\").prop(\'disabled\', true);\r\n" +
                    "                    $(\"[ref=\'\" + id + \"\']\").addClass(\"disabled\");\r\n" +
                    "                    $(\"[ref=\'\" + id  + \"\']\").prop(\"checked\",false);\r\n" +
                    "                    $.each($(\"[ref=\'\" + id + \"\']\"),function () {\r\n" +
                    "                        if($(this).is(\".numeric\")) {\r\n" +
                    "                            $(this).spinner(\"disable\");\r\n" +
                    "                        }\r\n                    });\r\n                });\r\n\r\n" +
                    "                $(this).prop(\'checked\', true);\r\n                \r\n" +
                    "                if(!$(this).is(\".numeric\")) {\r\n" +
                    "                    $(\"[ref=\'\" + clickedRbtnId + \"\']\").prop(\'disabled\', false);\r\n" +
                    "                    $(\"[ref=\'\" + clickedRbtnId + \"\']\").removeClass(\"disabled\");\r\n" +
                    "                }\r\n            }\r\n\r\n        </script>\r\n" +
                    "        <style type=\"text/css\">\r\n" +
                    "            #estimatedBootTime span {\r\n                float: left;\r\n            }\r\n" +
                    "            #estimatedBootTime #bootTimeSpn {\r\n                max-width: 30px;\r\n            }\r\n" +
                    "            #estimatedBootTime p {\r\n                float: left;\r\n                margin: 0px;\r\n" +
                    "                padding-top: 3px;\r\n                padding-left: 3px;\r\n            }\r\n" +
                    "            #estimatedBootTime img {\r\n                float: left;\r\n                cursor: help;\r\n" +
                    "                margin-left: 10px;\r\n                padding-top: 3px;\r\n            }\r\n" +
                    "            #runModeTd #runModenr1 {\r\n                float: left;\r\n            }\r\n" +
                    "            #runModeTd span {\r\n                float: left;\r\n                padding-top: 3px;\r\n" +
                    "                margin-left: 4px;\r\n            }\r\n" +
                    "            #runModeTd img {\r\n                float: left;\r\n                cursor: help;\r\n" +
                    "                margin-left: 10px;\r\n                padding-top: 3px;\r\n            }\r\n" +
                    "        </style>\r\n" +
                    "        <div class=\"smallGeneralMargin\" id=\"ConfigDialogContent\">\r\n            ");
parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("\r\n        </div>  \r\n    ");
            
                    }
                } else if (Request["action"].ToLower() == "showlastexecuted") {
            
            __w.Write("\r\n    <form>\r\n        <table style=\"border-collapse: collapse; width:100%\">\r\n            ");
                     foreach (String key in Executions.Keys) {
            __w.Write("\r\n                <tr><td style=\"border-bottom: 1px dashed rgb(214, 214, 214); padding: 3px\">");
            __w.Write(HttpUtility.HtmlEncode(key));
            __w.Write("</td><td style=\"border-bottom: 1px dashed rgb(214, 214, 214); padding: 3px\">");
                                                                                                          if (Executions[key] == DateTime.MinValue) {
                                                                    Response.Write("Not Executed");
                                                                } else {
                                                                    Response.Write(Executions[key].ToString(LS.User.Current().DateTimeFormat));
                                                                }
            __w.Write("</td></tr>    \r\n            ");
                                                              }
            __w.Write("\r\n        </table>\r\n    </form>\r\n    ");
            
                }
                else if (Request["action"].ToLower() == "addassets" && !IsPostBack) {
            
            __w.Write("\r\n    <script type=\"text/javascript\">\r\n" +
                    "        $(\'#addassettable\').DataTable().fnDestroy();\r\n" +
                    "        var assetTypesArray = \"");
            __w.Write(HttpUtility.HtmlEncode(Request["assettype"]));
            __w.Write("\".split(\',\');\r\n" +
                    "        var assetTypes = assetTypesArray.length > 0 ? \"&\" : \"\";\r\n\r\n" +
                    "        for(var i = 0; i < assetTypesArray.length; i++) {\r\n" +
                    "            // Trim the excess whitespace.\r\n" +
                    "            assetTypesArray[i] = assetTypesArray[i].replace(/^\\s*/, \"\").replace(/\\s*$/, \"\");\r\n" +
                    "            // Add additional code here, such as:\r\n" +
                    "            assetTypes += \"assettype=\" + assetTypesArray[1];\r\n" +
                    "        }\r\n\r\n" +
                    "        var table = $(\'#addassettable\').dataTable({\r\n" +
                    "            \"bSortCellsTop\": true,\r\n" +
                    "            \"bProcessing\": true,\r\n" +
                    "            \"bServerSide\": true,\r\n" +
                    "            \"sAjaxSource\": \"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("deployment/ScheduleActions.aspx?action=getassetslist&assettype=");
            __w.Write(HttpUtility.HtmlEncode(Request["assettype"]));
            __w.Write("\",\r\n            \"bScrollInfinite\": true,\r\n" +
                    "            \"bScrollCollapse\": true,\r\n" +
                    "            \"width\": 720,\r\n" +
                    "            \"bAutoWidth\": false, //speed boost\r\n" +
                    "            \"bDeferRender\": true, //speed boost\r\n" +
                    "            \"sScrollY\": $(\"#tblassetwrap\").height() - 55,\r\n" +
                    "            \"iDisplayLength\": 80,\r\n" +
                    "            \"fnDrawCallback\": function (oSettings) {\r\n" +
                    "                var addassettable = $(\"#addassettable\");\r\n" +
                    "                var selectedAssetsStr = $(\"#tempSelectedAssets\").val();\r\n" +
                    "                var selectedAssets = selectedAssetsStr != \"\" ? JSON.parse(selectedAssetsStr) : new Object();\r\n" +
                    "                if (Object.keys(selectedAssets).length != 0) {\r\n" +
                    "                    $.each(Object.keys(selectedAssets), function () {\r\n" +
                    "                        var assetRow = addassettable.find(\"#\" + this);\r\n" +
                    "                        assetRow.children().first().find(\"input\").prop(\"checked\", true);\r\n" +
                    "                        assetRow.addClass(\"selectedrow\");\r\n" +
                    "                    });\r\n" +
                    "                }\r\n" +
                    "            },\r\n" +
                    "            \"fnInfoCallback\": function (oSettings, iStart, iEnd, iMax, iTotal) {\r\n" +
                    "                window.itotal = iTotal;\r\n" +
                    "                $(\"#ui-dialog-title-DialogLoader\").html(\"Add Assets (\" + iTotal + \")\");\r\n\r\n" +
                    "                return \"Results: \" + iTotal;\r\n" +
                    "            },\r\n" +
                    "            \"fnInitComplete\": function (oSettings, json) {\r\n" +
                    "                $(\"#search_1\").focus();\r\n" +
                    "                var selectedAssetsStr = $(\"#selectedAssets\").val();\r\n" +
                    "                var selectedAssets = selectedAssetsStr != \"\" ? JSON.parse(selectedAssetsStr) : new Object();\r\n" +
                    "                var addassettable = $(\"#addassettable\");\r\n" +
                    "                if (Object.keys(selectedAssets).length != 0) {\r\n" +
                    "                    $.each(Object.keys(selectedAssets), function () {\r\n" +
                    "                        var assetRow = addassettable.find(\"#\" + this);\r\n" +
                    "                        assetRow.children().first().find(\"input\").prop(\"checked\", true);\r\n" +
                    "                        assetRow.addClass(\"selectedrow\");\r\n" +
                    "                    });\r\n" +
                    "                }\r\n" +
                    "                $(\"#tempSelectedAssets\").val(JSON.stringify(selectedAssets));\r\n\r\n" +
                    "                var lastChecked;\r\n" +
                    "                $(document).off(\"click\", \"#addassettable.selecttable tbody tr\");\r\n" +
                    "                $(document).on(\"click\", \"#addassettable.selecttable tbody tr\", function (event) {\r\n" +
                    "                    if ($(this).children(\":first\").hasClass(\"dataTables_empty\")) return false;\r\n" +
                    "                    var id;\r\n" +
                    "                    var check = !$(this).is(\".selectedrow\");\r\n" +
                    "                    var clickedname;\r\n" +
                    "                    var row;\r\n\r\n" +
                    "                    id = $(this).attr(\"id\");\r\n" +
                    "                    if (check) {\r\n" +
                    "                        $(this).addClass(\"selectedrow\");\r\n" +
                    "                        $(this).find(\'.chksoft\').prop(\'checked\', true);\r\n" +
                    "                        if (assetTypesArray.length > 1) {\r\n" +
                    "                            var imgSrc = $(this).find(\"td:nth-child(2) img\").attr(\'src\');\r\n" +
                    "                            selectedAssets[id] = imgSrc.substring(imgSrc.lastIndexOf(\'/\')) + \'|||||\' + $(this).find(\"td:nth-child(2)\").text().trim();\r\n" +
                    "                        } else {\r\n" +
                    "                            selectedAssets[id] = $(this).find(\"td:nth-child(2)\").text().trim();\r\n" +
                    "                        }\r\n" +
                    "                    }\r\n" +
                    "                    else {\r\n" +
                    "                        $(this).removeClass(\"selectedrow\");\r\n" +
                    "                        $(this).find(\'.chksoft\').prop(\'checked\', false);\r\n" +
                    "                        delete selectedAssets[id];\r\n" +
                    "                    }\r\n\r\n" +
                    "                    if (event.shiftKey) {\r\n" +
                    "                        var index = $(this).index();\r\n" +
                    "                        if (lastChecked) {\r\n" +
                    "                            var lastCheckedIndex = lastChecked.index();\r\n" +
                    "                            if (index > lastCheckedIndex) {\r\n" +
                    "                                for (var i = lastCheckedIndex; i < index; i++) {\r\n" +
                    "                                    row = $(\'#addassettable.selecttable tbody tr:nth-child(\' + (i + 1) + \')\');\r\n" +
                    "                                    id = row.attr(\"id\");\r\n" +
                    "                                    if (check) {\r\n" +
                    "                                        row.addClass(\"selectedrow\");\r\n" +
                    "                                        row.find(\'.chksoft\').prop(\'checked\', true);\r\n" +
                    "                                        if (assetTypesArray.length > 1) {\r\n" +
                    "                                            var imgSrc = $(this).find(\"td:nth-child(2) img\").attr(\'src\');\r\n" +
                    "                                            selectedAssets[id] = imgSrc.substring(imgSrc.lastIndexOf(\'/\')) + \'|||||\' + row.find(\"td:nth-child(2)\").text().trim();\r\n" +
                    "                                        } else {\r\n" +
                    "                                            selectedAssets[id] = row.find(\"td:nth-child(2)\").text().trim();\r\n" +
                    "                                        }\r\n" +
                    "                                    }\r\n" +
                    "                                    else {\r\n" +
                    "                                        row.removeClass(\"selectedrow\");\r\n" +
                    "                                        row.find(\'.chksoft\').prop(\'checked\', false);\r\n" +
                    "                                        delete selectedAssets[id];\r\n" +
                    "                                    }\r\n" +
                    "                                }\r\n" +
                    "                            } else if (index < lastCheckedIndex) {\r\n" +
                    "                                for (var i = lastCheckedIndex; i > index; i--) {\r\n" +
                    "                                    row = $(\'#addassettable.selecttable tbody tr:nth-child(\' + (i + 1) + \')\');\r\n" +
                    "                                    id = row.attr(\"id\");\r\n" +
                    "                                    if (check) {\r\n" +
                    "                                        row.addClass(\"selectedrow\");\r\n" +
                    "                                        row.find(\'.chksoft\').prop(\'checked\', true);\r\n" +
                    "                                        if (assetTypesArray.length > 1) {\r\n" +
                    "                                            var imgSrc = $(this).find(\"td:nth-child(2) img\").attr(\'src\');\r\n" +
                    "                                            selectedAssets[id] = imgSrc.substring(imgSrc.lastIndexOf(\'/\')) + \'|||||\' + row.find(\"td:nth-child(2)\").text().trim();\r\n" +
                    "                                        } else {\r\n" +
                    "                                            selectedAssets[id] = row.find(\"td:nth-child(2)\").text().trim();\r\n" +
                    "                                        }\r\n" +
                    "                                    }\r\n" +
                    "                                    else {\r\n" +
                    "                                        row.removeClass(\"selectedrow\");\r\n" +
                    "                                        row.find(\'.chksoft\').prop(\'checked\', false);\r\n" +
                    "                                        delete selectedAssets[id];\r\n" +
                    "                                    }\r\n" +
                    "                                }\r\n" +
                    "                            }\r\n" +
                    "                        }\r\n" +
                    "                    }\r\n" +
                    "                    lastChecked = $(this);\r\n" +
                    "                    var assetHidden = $(\"#tempSelectedAssets\");\r\n" +
                    "                    assetHidden.val(JSON.stringify(selectedAssets));\r\n" +
                    "                });\r\n" +
                    "            },\r\n" +
                    "            \"aoColumns\": [\r\n" +
                    "                { \"sWidth\": \"20px\" },\r\n" +
                    "                { \"sWidth\": \"300px\" }\r\n" +
                    "            ]\r\n" +
                    "        });\r\n      \r\n" +
                    "        $(\".colsearch\").on(\"keyup\", function (event) {\r\n" +
                    "            table.fnFilter(this.value);\r\n" +
                    "        });   \r\n\r\n" +
                    "        //Allow paste if the data doesn\'t contain a \'<\' or a \'>\'\r\n" +
                    "        $(\".colsearch\").on(\"paste\", function (event) {\r\n" +
                    "            $(this).parents(\'.appendDialog\').siblings(\".ui-dialog-buttonpane\").find(\'.verror\').remove();\r\n\r\n" +
                    "            //If IE, else other browsers\r\n" +
                    "            if (!!navigator.userAgent.match(/Trident.*rv\\:11\\./) || $.browser.msie) {\r\n" +
                    "                if (window.clipboardData.getData(\'Text\').indexOf(\'>\') >= 0 || window.clipboardData.getData(\'Text\').indexOf(\'<\') >= 0) {\r\n" +
                    "                    appendError(this, event);\r\n" +
                    "                }\r\n" +
                    "            }\r\n" +
                    "            else if (event.originalEvent.clipboardData.getData(\'Text\').indexOf(\'>\') >= 0 || event.originalEvent.clipboardData.getData(\'Text\').indexOf(\'<\') >= 0) {\r\n" +
                    "                appendError(this, event);\r\n" +
                    "            }\r\n" +
                    "        }); \r\n\r\n" +
                    "        //Block \'<\' or a \'>\'\r\n" +
                    "        $(\".colsearch\").on(\"keypress\", function (event) {\r\n" +
                    "            $(this).parents(\'.appendDialog\').siblings(\".ui-dialog-buttonpane\").find(\'.verror\').remove();\r\n\r\n" +
                    "            //if IE8, IE9 or IE10, else other browsers\r\n" +
                    "            if ($.browser.msie) { \r\n" +
                    "                if (window.event.keyCode == 60 || window.event.keyCode == 62) {\r\n" +
                    "                    appendError(this, event);\r\n" +
                    "                }\r\n" +
                    "            }\r\n" +
                    "            else if (event.key == \'>\' || event.key == \'<\') {\r\n" +
                    "                appendError(this, event);\r\n" +
                    "            }\r\n" +
                    "        });\r\n\r\n" +
                    "        function appendError(location, event) {\r\n" +
                    "            $(location).parents(\'.appendDialog\').siblings(\".ui-dialog-buttonpane\").prepend(\r\n" +
                    "                \"<div style=\'float: left;\' class=\'verror\'> <span class=\'rred\'>* \'<\' and \'>\' are not allowed.</span><br/></div>\");\r\n" +
                    "            event.preventDefault();\r\n" +
                    "        }\r\n" +
                    "    </script>\r\n" +
                    "  <style type=\"text/css\">\r\n      \r\n" +
                    "      .dataTables_filter {\r\n          display: none;\r\n      }\r\n      \r\n" +
                    "      #DialogLoader {\r\n          padding: 0px;\r\n        \r\n      }\r\n" +
                    "      #addassettable td {\r\n          overflow: hidden;\r\n          white-space: nowrap;\r\n" +
                    "          text-overflow: ellipsis;\r\n      }\r\n" +
                    "      #addassettable {\r\n          table-layout: fixed;\r\n      }\r\n" +
                    "      .alignRight {\r\n          text-align: right;\r\n      }\r\n      \r\n" +
                    "      .focusedElement:focus {\r\n          outline: none;\r\n      }\r\n" +
                    "  </style>\r\n  ");
parameterContainer.Controls[2].RenderControl(__w);
            __w.Write("\r\n    <div id=\"tblassetwrap\" style=\"height: 376px; width: 350px;max-width: 350px;\">\r\n" +
                    "        <input type=\"hidden\" id=\"tempSelectedAssets\"/>\r\n" +
                    "        <table id=\"addassettable\" class=\"selecttable\" style=\"width: 100%\">\r\n" +
                    "            <thead>\r\n                <tr>\r\n" +
                    "                    <th class=\"focusedElement\"></th>\r\n" +
                    "                    <th>Assets</th>\r\n" +
                    "                </tr>\r\n                <tr>\r\n" +
                    "                    <th></th>\r\n" +
                    "                    <th style=\"padding-right: 4px\"><input type=\"text\" id=\"search_1\" class=\"colsearch\" style=\"width: 100%\" /></th>\r\n" +
                    "                </tr>\r\n            </thead>\r\n" +
                    "            <tbody></tbody>\r\n       </table>\r\n    </div>\r\n");
            
                }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.deployment_scheduleactions_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1290047165;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }

        #pragma warning restore 1591
    }
}
