/*
 * Writes one HTML and jQuery fragment per request, chosen by the "action" value: the package list,
 * a package's details and steps, the add or edit step dialog, the new package dialog or the import
 * dialog. FrameworkInitialize sends page rendering to RenderPage and adds two forms whose
 * delegates write the step form and the new package form; the dialog renderers reach them by child
 * index. Data comes from inherited DataRow members such as CurrentStep, CurrentPackage, steps and
 * packages, encoded as it is written. The emitted script builds command lines, keeps conditions as
 * JSON and posts edits back under other action values.
 */
#pragma warning disable 1591

using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace ASP {

    /// <summary>
    /// Adds only rendering to the inherited page class. Every value shown comes from inherited
    /// members (CurrentStep, CurrentPackage, steps, stepTypes, StepConditions, ConditionTypes,
    /// ConditionNames, oss, packages), and nothing here writes data back; edits leave the page only
    /// through requests that the emitted script posts to this same page.
    /// </summary>
    public class deployment_deploymentactions_aspx : global::Deployment_DeploymentActions {

        /// <summary>
        /// Prefilled in the Success Codes box of a new step; an edited step shows its stored
        /// Exitcodes instead. The comma-separated list is posted back unchanged in the succesCodes
        /// field unless the user edits it.
        /// </summary>
        private const string DefaultSuccessCodes = "0,1641,3010";
        /// <summary>
        /// Starting text of the install file and script path boxes for a new step, or for an edited
        /// step whose Path is empty; the trailing backslash leaves the text ready for a file name
        /// under the {PackageShare} token.
        /// </summary>
        private const string DefaultPath = "{PackageShare}\\";
        /// <summary>
        /// Tooltip for the warning icon beside the timeout spinners in the new package dialog and
        /// in the package details view. It is spliced into a double-quoted JavaScript string
        /// without escaping, so it has to stay free of double quotes, backslashes and line breaks.
        /// </summary>
        private const string TimeoutWarning = "WARNING: Don't configure lower than expected execution time or the deployment will be interrupted! The execution of the package will end when this time has passed to make sure no unnecessary processes keep running.";
        /// <summary>
        /// Target of the Download more installers button in the package list; the anchor opens it
        /// in a new browsing context through target=_blank.
        /// </summary>
        private const string InstallersUrl = "http://www.vendor.example/forum/yaf_topics28.aspx";

        /// <summary>
        /// Shared note row appended after the Edit Mode row of both the installer and the script
        /// sections. It is a constant concatenated into the surrounding markup, so it is the same
        /// for every step.
        /// </summary>
        private const string QuotesWarningRow = @"
        <tr>
            <td></td>
            <td><img src=""/images/warning.gif"" style=""vertical-align: top;margin-right: 10px;""><span style=""color: red;width: 350px;display: inline-block;font-style: italic;font-size: 11px;"">Make sure there are quotes around the path and parameters if they contain spaces. Also don't replace '{PackageShare}' unless you don't want to use the share.</span></td>
        </tr>";

        /// <summary>
        /// Records the page's application-relative path; all rendering setup happens in
        /// FrameworkInitialize.
        /// </summary>
        public deployment_deploymentactions_aspx() {
            AppRelativeVirtualPath = "~/deployment/DeploymentActions.aspx";
        }

        /// <summary>
        /// Builds the page's control tree by hand: two HtmlForm children plus a render delegate for
        /// the page itself. The add order is a contract with the dialog renderers, because
        /// RenderStepDialog renders Controls[0] and RenderAddPackageDialog renders Controls[1];
        /// inserting another child before them would make those dialogs render the wrong form.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The inputs inside both forms are hand-written markup rather than server controls, so
            // there is no control state to round-trip in view state and nothing for event
            // validation to check; posted values arrive as plain request fields.
            ResponseEncoding = "utf-8";
            EnableViewState = false;
            EnableEventValidation = false;
            InitializeCulture();

            // The step form is kept in the inherited stepFrm field with a fixed ID and is added
            // first, making it Controls[0]; its delegate RenderStepForm writes every step-type
            // section at once.
            stepFrm = new HtmlForm();
            stepFrm.ID = "stepFrm";
            stepFrm.SetRenderMethodDelegate(RenderStepForm);
            ((IParserAccessor)this).AddParsedSubObject(stepFrm);

            // The new package form has no ID and is added second, making it Controls[1]; its
            // delegate writes the static package fields.
            HtmlForm packageForm = new HtmlForm();
            packageForm.SetRenderMethodDelegate(RenderNewPackageForm);
            ((IParserAccessor)this).AddParsedSubObject(packageForm);

            // Once a render delegate is set, rendering the page calls RenderPage instead of
            // rendering the children, so the two forms appear only when RenderPage's dialog
            // branches render them explicitly; for every other action they are never written.
            SetRenderMethodDelegate(RenderPage);
        }

        /// <summary>
        /// HTML-encodes any value after it is turned into text. Used for element text and
        /// double-quoted attribute values, including IDs and step numbers that are also spliced
        /// into script.
        /// </summary>
        private static string Encode(object value) {
            return HttpUtility.HtmlEncode(value);
        }

        /// <summary>
        /// Reads one column of CurrentStep as text. A DBNull column yields an empty string, so
        /// callers can compare and search without null checks. Every call in this class sits behind
        /// an editing test or a short-circuiting &amp;&amp; on one, so it is only reached for
        /// editStep requests, when CurrentStep is expected to hold the step being edited.
        /// </summary>
        private string StepText(string column) {
            return CurrentStep[column].ToString();
        }

        /// <summary>
        /// Tests for an MSI switch by substring search in the stored MSIParameters text, so order
        /// and spacing do not matter. For MSIParameters "/i /qn /norestart", MsiHas("/i") and
        /// MsiHas("/qn") are true while MsiHas("/f") is false.
        /// </summary>
        private bool MsiHas(string flag) {
            return StepText("MSIParameters").Contains(flag);
        }

        /// <summary>
        /// Same substring test for the kill-process switches, read from the Parameters column: for
        /// Parameters "/f /t" both switches are found, for an empty value neither is.
        /// </summary>
        private bool KillHas(string flag) {
            return StepText("Parameters").Contains(flag);
        }

        /// <summary>
        /// Emits text only when the condition holds; callers use it to drop optional attribute
        /// words such as checked or selected into the middle of a tag that is already being
        /// written. It writes to Response rather than to the writer passed into the render methods.
        /// </summary>
        private void WriteWhen(bool condition, string text) {
            if (condition) {
                Response.Write(text);
            }
        }

        /// <summary>
        /// Fills an input's value with the attribute-encoded column when editing; when adding
        /// nothing is written, so the surrounding value attribute stays empty.
        /// </summary>
        private void WriteStepAttribute(bool editing, string column) {
            if (editing) {
                Response.Write(HttpUtility.HtmlAttributeEncode(StepText(column)));
            }
        }

        /// <summary>
        /// Fills a path box: the HTML-encoded stored Path when editing and that Path is non-empty,
        /// otherwise DefaultPath. An edited step whose Path is empty therefore also starts at the
        /// share token.
        /// </summary>
        private void WritePathValue(bool editing) {
            if (editing && !string.IsNullOrEmpty(StepText("Path"))) {
                Response.Write(HttpUtility.HtmlEncode(StepText("Path")));
            } else {
                Response.Write(DefaultPath);
            }
        }

        /// <summary>
        /// Writes one option element with encoded value and text; the word selected is inserted
        /// between the value attribute and the closing bracket when requested.
        /// </summary>
        private void WriteOption(HtmlTextWriter w, object value, object text, bool selected) {
            w.Write("\r\n                    <option value=\"" + Encode(value) + "\" ");
            WriteWhen(selected, "selected");
            w.Write(">\r\n                        " + Encode(text) + "</option>");
        }

        /// <summary>
        /// Writes the Step Name row. Six sections call it and RenderStepForm writes all of them
        /// into one form, so the form contains six inputs named stepName, all starting with the
        /// same value.
        /// </summary>
        private void RenderStepNameRow(HtmlTextWriter w, bool editing) {
            w.Write(@"
        <tr>
            <td>
                <span class=""bold"">Step Name</span>
            </td>
            <td>
                <input type=""text"" class=""dialogTxt stylish"" name=""stepName"" value=""");
            WriteStepAttribute(editing, "StepName");
            w.Write(@""" spellcheck=""false""/>
            </td>
        </tr>");
        }

        /// <summary>
        /// Writes the Success Codes row: the stored Exitcodes when editing, DefaultSuccessCodes
        /// when adding. Five sections use it; the condition section has no exit codes and skips it.
        /// </summary>
        private void RenderSuccessCodesRow(HtmlTextWriter w, bool editing) {
            w.Write(@"
        <tr>
            <td>
                <span class=""bold"">Success Codes</span>
            </td>
            <td>
                <input type=""text"" name=""succesCodes"" class=""dialogTxt stylish"" value=""");
            if (editing) {
                // Exitcodes are attribute-encoded because they sit inside the double-quoted value
                // attribute.
                Response.Write(HttpUtility.HtmlAttributeEncode(StepText("Exitcodes")));
            } else {
                Response.Write(DefaultSuccessCodes);
            }
            w.Write(@""" spellcheck=""false""/>
            </td>
        </tr>");
        }

        /// <summary>
        /// Writes a select for the step to go to after success or failure. The three fixed choices
        /// use negative codes (-1 Next, -2 Stop with success, -3 Stop with failure); after them
        /// come the package's steps by StepNr. Example: steps 1, 2 and 3, editing step 2 whose
        /// stored OnSuccess is "3", gives Next, Stop (Success), Stop (Failure), 1 and 3, with 3
        /// selected.
        /// </summary>
        private void RenderNextActionSelect(HtmlTextWriter w, bool editing, string name, string column) {
            w.Write("\r\n                <select name=\"" + name + "\" class=\"stylish\" style=\"width: 375px\">");
            // current stays null when adding; every selected test is also guarded by editing, so
            // nothing is preselected and the browser shows the first option, Next.
            string current = editing ? StepText(column) : null;
            WriteOption(w, "-1", "Next", editing && current == "-1");
            WriteOption(w, "-2", "Stop (Success)", editing && current == "-2");
            WriteOption(w, "-3", "Stop (Failure)", editing && current == "-3");
            // When adding there is no current step to leave out, so every step of the package is
            // offered.
            bool adding = Request["action"] == "addStep";
            foreach (DataRow step in steps.Rows) {
                // && binds tighter than ||, so a step is listed when editing and it is not the
                // edited step, or whenever adding. The edited step is left out of its own list,
                // and for any other action no steps are listed at all.
                if (editing && step["PackageStepID"].ToString() != StepText("PackageStepID") || adding) {
                    // The option value is StepNr, not PackageStepID, so stored OnSuccess and
                    // OnFailure values are matched against step numbers.
                    WriteOption(w, step["StepNr"], step["StepName"], editing && current == step["StepNr"].ToString());
                }
            }
            w.Write("\r\n                </select>");
        }

        /// <summary>
        /// Writes the Action on Success and Action on Failure rows, posted as success and fail and
        /// filled from OnSuccess and OnFailure; all six sections end with these rows.
        /// </summary>
        private void RenderActionRows(HtmlTextWriter w, bool editing) {
            w.Write(@"
        <tr>
            <td>
                <span class=""bold"" style=""white-space: nowrap;"">Action on Success</span>
            </td>
            <td>");
            RenderNextActionSelect(w, editing, "success", "OnSuccess");
            w.Write(@"
            </td>
        </tr>
        <tr>
            <td>
                <span class=""bold"">Action on Failure</span>
            </td>
            <td>");
            RenderNextActionSelect(w, editing, "fail", "OnFailure");
            w.Write(@"
            </td>
        </tr>");
        }

        /// <summary>
        /// Render delegate of the step form. It writes the package and step IDs from the request as
        /// hidden fields, then every step-type section in sequence; the client script decides which
        /// section is visible, and the server only preselects the type in the Action dropdown.
        /// </summary>
        private void RenderStepForm(HtmlTextWriter w, Control container) {
            // Sections prefill from CurrentStep only for editStep; addStep gets defaults
            // throughout.
            bool editing = Request["action"] == "editStep";
            w.Write(@"
<input type=""hidden"" name=""packageID"" value=""" + Encode(Request["packageID"]) + @""" />
<input type=""hidden"" name=""stepID"" value=""" + Encode(Request["stepId"]) + @""" />");
            RenderStepTypeSection(w, editing);
            RenderInstallerSection(w, editing);
            RenderCommandSection(w, editing);
            RenderKillProcessSection(w, editing);
            RenderScriptSection(w, editing);
            RenderConditionSection(w, editing);
            RenderMsiUninstallerSection(w, editing);
        }

        /// <summary>
        /// Writes the Action dropdown of step types from stepTypes, with StepType as value and
        /// StepTypeName as text. The typeDrp change handler emitted by RenderStepDialog passes the
        /// selected option's trimmed text to setTypeForm, so the names in stepTypes are what switch
        /// the visible section.
        /// </summary>
        private void RenderStepTypeSection(HtmlTextWriter w, bool editing) {
            w.Write(@"
<div id=""stepTypeSection"">
    <table class=""contentTbl addStepTbl"" style=""border-collapse: collapse; width: 497px"">
        <tr>
            <td>
                <span class=""bold"">Action</span>
            </td>
            <td>
                <select id=""typeDrp"" name=""type"" class=""stylish"" style=""margin-left: 10px"">");
            foreach (DataRow type in stepTypes.Rows) {
                // When editing, the type whose StepType text equals the stored StepType text is
                // preselected.
                WriteOption(w, type["StepType"], type["StepTypeName"], editing && StepText("StepType") == type["StepType"].ToString());
            }
            w.Write(@"
                </select>
            </td>
        </tr>
    </table>
    <div class=""lijntje smallVerticalMargin"" ></div>
</div>
");
        }

        /// <summary>
        /// Writes the installer section. Its script regenerates the read-only command through
        /// createInstallCommand on every change to path, parameters or MSI options; ticking Edit
        /// Mode unlocks the command and locks the inputs, and unticking asks for confirmation
        /// before regenerating, re-ticking the box if declined. The No Restart and Quiet boxes only
        /// mirror /norestart and /qn into hidden fields, and the radios copy their value into
        /// msiOperationHdn; those hidden fields are what the form posts. Enter is suppressed in the
        /// path and command boxes, so no line breaks can be typed there.
        /// </summary>
        private void RenderInstallerSection(HtmlTextWriter w, bool editing) {
            w.Write(@"
<div id=""installer"" class=""typeSection"" title=""New Install"">
    <script type=""text/javascript"">

        $(document).on('keyup cut paste dragend dropend', '#pathTxt',
            function () {
                displayMsi($(this), $('#msiRow'));
                createInstallCommand();
            }
        );

        $(document).on('keyup cut paste dragend dropend dragstop', '#paramTxt',
            function () {
                createInstallCommand();
            }
        );

        $(document).on('change', '#installRbtn, #repairRbtn, #uninstallRbtn, #quietChk, #noRestartChk',
            function () {
                createInstallCommand();
            }
        );

        $(document).on('change', '#installCustomCheck',
            function () {
                var dit = $(this);
                if (!$(this).prop(""checked"")) {
                    CustomConfirmdialog(""Differences in the command field will be reset if you disable the edit mode. <br/> Are you sure?"", function (success) {
                        if (success) {
                            createInstallCommand();
                            enableField(false, $('#installCommandTxt'));
                            enableField(true, $('#pathTxt, #paramTxt'));
                            $('#noRestartChk, #quietChk, #installRbtn, #repairRbtn, #uninstallRbtn').prop(""disabled"", false);
                            $('#noRestartChk, #quietChk, #installRbtn, #repairRbtn, #uninstallRbtn').removeClass(""disabled"");
                        } else {
                            dit.prop(""checked"", true);
                        }
                    });

                } else {
                    enableField(true, $('#installCommandTxt'));
                    enableField(false, $('#pathTxt, #paramTxt'));
                    $('#noRestartChk, #quietChk, #installRbtn, #repairRbtn, #uninstallRbtn').prop(""disabled"", true);
                    $('#noRestartChk, #quietChk, #installRbtn, #repairRbtn, #uninstallRbtn').addClass(""disabled"");
                }
            }
        );

        $(document).on(""change"", ""#noRestartChk"", function () {
            if ($(this).prop(""checked"")) {
                $(""#noRestartHdn"").val(""/norestart"");
            } else {
                $(""#noRestartHdn"").val("""");
            }
        });

        $(document).on(""change"", ""#quietChk"", function () {
            if ($(this).prop(""checked"")) {
                $(""#quietHdn"").val(""/qn"");
            } else {
                $(""#quietHdn"").val("""");
            }
        });

        $(document).on(""change"", ""#installRbtn, #repairRbtn, #uninstallRbtn"", function () {
            $(""#msiOperationHdn"").val($(this).val());
        });

        $(document).on(""keydown"", ""#pathTxt, #installCommandTxt"", function (event) {
            if (event.keyCode == 13) {
                event.preventDefault();
            }
        });

        $(document).on(""keyup"", ""#installCommandTxt"", function () {
            checkLength($(this));
        });

    </script>
    <table class=""contentTbl addStep Tbl"">");
            RenderStepNameRow(w, editing);
            w.Write(@"
        <tr>
            <td>
                <span class=""bold"">Install File</span>
            </td>
            <td>
                <textarea class=""dialogTxtarea stylish"" id=""pathTxt"" name=""path"" rows=""3"" spellcheck=""false"">");
            // Same path rule as the script section: stored Path when editing, DefaultPath
            // otherwise.
            WritePathValue(editing);
            w.Write(@"</textarea>
            </td>
        </tr>
        <tr>
            <td>
                <span class=""bold"">Parameters</span>
            </td>
            <td>
                <input type=""text"" class=""dialogTxt stylish"" id=""paramTxt"" name=""parameters"" value=""");
            WriteStepAttribute(editing, "Parameters");
            w.Write(@""" spellcheck=""false"" />
            </td>
        </tr>
        <tr id=""msiRow"" style=""display: none;"">
            <td>
                <span class=""bold"">MSI Options</span>
            </td>
            <td>
                <input type=""hidden"" name=""msiOperation"" id=""msiOperationHdn"" ");
            // The hidden msiOperation field carries the operation that is posted. Editing takes
            // the first switch found among /i, /f and /x in that order, so parameters holding both
            // /i and /x post /i; if none is found no value attribute is written at all. Adding
            // always starts at /i.
            if (editing) {
                if (MsiHas("/i")) {
                    Response.Write("value='/i'");
                } else if (MsiHas("/f")) {
                    Response.Write("value='/f'");
                } else if (MsiHas("/x")) {
                    Response.Write("value='/x'");
                }
            } else {
                Response.Write("value='/i'");
            }
            w.Write(@"/>
                <table>
                    <tr>
                        <td>
                            <input type=""radio"" name=""msiOp"" id=""installRbtn"" value=""/i"" ");
            // Install is checked for every new step and for edited steps containing /i; Repair
            // only for edited steps containing /f. An edited step with neither, such as one
            // holding only /x, gets no radio checked.
            WriteWhen(!editing || MsiHas("/i"), "checked");
            w.Write(@" />
                        </td>
                        <td>
                            <label for=""installRbtn"">Install</label>
                        </td>
                        <td>
                            <input type=""radio"" name=""msiOp"" id=""repairRbtn"" value=""/f"" ");
            WriteWhen(editing && MsiHas("/f"), "checked");
            w.Write(@" />
                        </td>
                        <td>
                            <label for=""repairRbtn"">Repair</label>
                        </td>
                        <td>
                            <input type=""hidden"" name=""msiNoRestart"" id=""noRestartHdn"" ");
            // For new steps No Restart is on by default, and its hidden field already holds
            // /norestart so the default is posted even if the box is never touched; edited steps
            // reflect whether /norestart is stored.
            WriteWhen(!editing || MsiHas("/norestart"), "value='/norestart'");
            w.Write(@">
                            <input type=""checkbox"" id=""noRestartChk"" ");
            WriteWhen(!editing || MsiHas("/norestart"), "checked");
            w.Write(@" />
                        </td>
                        <td>
                            <label for=""noRestartChk"">No Restart</label>
                        </td>
                        <td>
                            <input type=""hidden"" name=""msiQuiet"" id=""quietHdn"" ");
            // Quiet follows the same pattern with /qn: on by default for new steps, otherwise
            // taken from the stored switches.
            WriteWhen(!editing || MsiHas("/qn"), "value='/qn'");
            w.Write(@">
                            <input type=""checkbox"" id=""quietChk"" ");
            WriteWhen(!editing || MsiHas("/qn"), "checked");
            // The Result Command textarea is written empty and the Edit Mode box unticked;
            // RenderStepDialog's document-ready script fills the command from
            // createInstallCommand, or from the stored Commandline and ticks Edit Mode when the
            // step was saved in edit mode.
            w.Write(@" />
                        </td>
                        <td>
                            <label for=""quietChk"">Quiet</label>
                        </td>
                    </tr>
                </table>
            </td>
        </tr>
        <tr>
            <td>
                <span class=""bold"">Result Command</span>
            </td>
            <td>
                <textarea id=""installCommandTxt"" name=""command"" class=""dialogTxtarea readOnly stylish"" rows=""8"" maxlength=""1000"" readonly=""readonly"" spellcheck=""false""></textarea>
                <br /><span class=""limitMessage"" style=""display: none;""></span>
            </td>
        </tr>
        <tr>
            <td></td>
            <td><input type=""checkbox"" id=""installCustomCheck"" name=""editMode"" value=""on""/><label for=""installCustomCheck"">Edit Mode</label></td>
        </tr>" + QuotesWarningRow);
            RenderSuccessCodesRow(w, editing);
            RenderActionRows(w, editing);
            w.Write(@"
    </table>
</div>
");
        }

        /// <summary>
        /// Writes the free-text command section, which has no generated command: the textarea is
        /// filled from the stored Commandline when editing, capped at 1000 characters by maxlength
        /// with checkLength run on each keyup, and Enter is blocked so the command stays on one
        /// line.
        /// </summary>
        private void RenderCommandSection(HtmlTextWriter w, bool editing) {
            w.Write(@"
<script type=""text/javascript"">
    $(document).on(""keydown"", ""#commandCommandTxt"", function (event) {
        if (event.keyCode == 13) {
            event.preventDefault();
        }
    });

    $(document).on(""keyup"", ""#commandCommandTxt"", function () {
        checkLength($(this));
    });
</script>
<div id=""command"" class=""typeSection"">
    <table class=""contentTbl addStepTbl"">");
            RenderStepNameRow(w, editing);
            w.Write(@"
        <tr>
            <td>
                <span class=""bold"">Command</span>
            </td>
            <td>
                <textarea class=""dialogTxtarea stylish"" rows=""8"" maxlength=""1000"" name=""command"" spellcheck=""false"" id=""commandCommandTxt"">");
            WriteStepAttribute(editing, "Commandline");
            w.Write(@"</textarea>
                <br /><span class=""limitMessage"" style=""display: none;""></span>
            </td>
        </tr>");
            RenderSuccessCodesRow(w, editing);
            RenderActionRows(w, editing);
            w.Write(@"
    </table>
</div>
");
        }

        /// <summary>
        /// Writes the kill-process section. createKillCommand rebuilds the command whenever the
        /// process name or the Force and Child boxes change, and the Edit Mode toggle works like
        /// the installer's, re-ticking itself if the reset is declined. The checkboxes post nothing
        /// themselves; their change handlers copy /f and /t into the hidden forceParam and
        /// childKillParam fields.
        /// </summary>
        private void RenderKillProcessSection(HtmlTextWriter w, bool editing) {
            w.Write(@"
<div id=""killprocess"" class=""typeSection"">
    <script type=""text/javascript"">

        $(document).on('keyup cut paste dragend dropend', '#processTxt',
            function () {
                createKillCommand();
            }
        );

        $(document).on('change', '#forceCheck, #childKillCheck',
            function () {
                createKillCommand();
            }
        );

        $(document).on('change', '#killCustomCheck',
            function () {
                if (!$(this).prop(""checked"")) {
                    CustomConfirmdialog(""Your changes will be reset if you disable the edit mode. Are you sure?"", function (success) {
                        if (success) {
                            createKillCommand();
                            enableField(false, $('#killCommandTxt'));
                            enableField(true, $('#processTxt'));
                            $('#forceCheck, #childKillCheck').prop(""disabled"", false);
                            $('#forceCheck, #childKillCheck').removeClass(""disabled"");
                        } else {
                            $('#killCustomCheck').prop(""checked"", true);
                        }
                    });

                } else {
                    enableField(true, $('#killCommandTxt'));
                    enableField(false, $('#processTxt'));
                    $('#forceCheck, #childKillCheck').prop(""disabled"", true);
                    $('#forceCheck, #childKillCheck').addClass(""disabled"");

                }
            }
        );

        $(document).on(""change"", ""#forceCheck"", function () {
            if ($(this).prop(""checked"")) {
                $(""#forceHdn"").val(""/f"");
            } else {
                $(""#forceHdn"").val("""");
            }
        });

        $(document).on(""change"", ""#childKillCheck"", function () {
            if ($(this).prop(""checked"")) {
                $(""#childKillHdn"").val(""/t"");
            } else {
                $(""#childKillHdn"").val("""");
            }
        });

        $(document).on(""keydown"", ""#killCommandTxt"", function (event) {
            if (event.keyCode == 13) {
                event.preventDefault();
            }
        });

        $(document).on(""keyup"", ""#killCommandTxt"", function () {
            checkLength($(this));
        });
    </script>
    <table class=""contentTbl addStepTbl"">");
            RenderStepNameRow(w, editing);
            w.Write(@"
        <tr>
            <td>
                <span class=""bold"">Process Name</span>
            </td>
            <td>
                <input type=""text"" id=""processTxt"" class=""dialogTxt stylish"" name=""processName"" value=""");
            // The process name is stored in the step's Path column.
            WriteStepAttribute(editing, "Path");
            w.Write(@""" spellcheck=""false""/>
            </td>
        </tr>
        <tr>
            <td>
                <span class=""bold"">Parameters</span>
            </td>

            <td>
                <input type=""hidden"" id=""forceHdn"" name=""forceParam"" ");
            // New kill steps start with neither switch: the hidden fields have no value and both
            // boxes are unchecked, unlike the installer whose switches default on.
            WriteWhen(editing && KillHas("/f"), "value='/f'");
            w.Write(@"/>
                <input type=""hidden"" id=""childKillHdn"" name=""childKillParam"" ");
            WriteWhen(editing && KillHas("/t"), "value='/t'");
            w.Write(@"/>
                <input type=""checkbox"" id=""forceCheck"" ");
            WriteWhen(editing && KillHas("/f"), "checked");
            w.Write(@"/> <label for=""forceCheck"">Kill Forcefully</label>
                <input type=""checkbox"" id=""childKillCheck"" ");
            WriteWhen(editing && KillHas("/t"), "checked");
            w.Write(@"/> <label for=""childKillCheck"">Kill Childprocesses</label>
            </td>
        </tr>
        <tr>
            <td>
                <span class=""bold"">Command</span>
            </td>
            <td>
                <textarea rows=""8"" maxlength=""1000"" name=""command"" class=""dialogTxtarea readOnly stylish"" id=""killCommandTxt"" spellcheck=""false"" readonly>");
            // Unlike the installer and script sections, the kill command box is prefilled from the
            // stored Commandline when editing; createKillCommand at document ready then
            // regenerates it unless the step is a kill step saved in edit mode.
            if (editing) {
                Response.Write(HttpUtility.HtmlEncode(CurrentStep["Commandline"]));
            }
            w.Write(@"</textarea>
                <br /><span class=""limitMessage"" style=""display: none;""></span>
            </td>
        </tr>
        <tr>
            <td></td>
            <td><input type=""checkbox"" id=""killCustomCheck"" name=""editMode"" value=""on""/><label for=""killCustomCheck"">Edit Mode</label></td>
        </tr>");
            RenderSuccessCodesRow(w, editing);
            RenderActionRows(w, editing);
            w.Write(@"
    </table>
</div>
");
        }

        /// <summary>
        /// Writes the script section: path and parameters feed createScriptCommand, Edit Mode swaps
        /// which fields are enabled with a confirmation on the way back, and unlike the installer
        /// there are no switch checkboxes to lock.
        /// </summary>
        private void RenderScriptSection(HtmlTextWriter w, bool editing) {
            w.Write(@"
<div id=""script"" class=""typeSection"">
<script type=""text/javascript"">
    $(document).on('keyup cut paste dragend dropend', '#scriptPathTxt',
        function () {
            createScriptCommand();
        }
    );

    $(document).on('keyup cut paste dragend dropend', '#scriptParamsTxt',
        function () {
            createScriptCommand();
        }
    );

    $(document).on('change', '#scriptCustomCheck',
        function () {

            if (!$(""#scriptCustomCheck"").prop(""checked"")) {
                CustomConfirmdialog(""Your changes will be reset if you disable the edit mode. Are you sure?"", function (success) {
                    if (success) {
                        createScriptCommand();
                        enableField(false, $('#scriptCommandTxt'));
                        enableField(true, $('#scriptPathTxt, #scriptParamsTxt'));
                    } else {
                        $(""#scriptCustomCheck"").prop(""checked"", true);
                    }
                });

            } else {
                enableField(true, $('#scriptCommandTxt'));
                enableField(false, $('#scriptPathTxt, #scriptParamsTxt'));
            }
        }
    );

    $(document).on(""keydown"", ""#scriptPathTxt, #scriptCommandTxt"", function (event) {
        if (event.keyCode == 13) {
            event.preventDefault();
        }
    });

    $(document).on(""keyup"", ""#scriptCommandTxt"", function () {
        checkLength($(this));
    });
</script>
    <table class=""contentTbl addStepTbl"">");
            RenderStepNameRow(w, editing);
            w.Write(@"
        <tr>
            <td>
                <span class=""bold"">Script Path</span>
            </td>
            <td>
                <textarea class=""dialogTxtarea stylish"" id=""scriptPathTxt"" name=""path"" rows=""3"" spellcheck=""false"" >");
            // Uses the same Path rule as the installer, so a new script step also starts at
            // DefaultPath.
            WritePathValue(editing);
            w.Write(@"</textarea>
            </td>
        </tr>
        <tr>
            <td>
                <span class=""bold"">Parameters</span>
            </td>
            <td>
                <input type=""text"" class=""dialogTxt stylish"" id=""scriptParamsTxt"" name=""parameters"" value=""");
            WriteStepAttribute(editing, "Parameters");
            w.Write(@""" spellcheck=""false""/>
            </td>
        </tr>
        <tr>
            <td>
                <span class=""bold"">Result Command</span>
            </td>
            <td>
                <textarea id=""scriptCommandTxt"" name=""command"" class=""dialogTxtarea readOnly stylish"" rows=""8"" maxlength=""1000"" spellcheck=""false"" readonly></textarea>
                <br /><span class=""limitMessage"" style=""display: none;""></span>
            </td>
        </tr>
        <tr>
            <td></td>
            <td>
                <input type=""checkbox"" id=""scriptCustomCheck"" name=""editMode"" value=""on""/><label for=""scriptCustomCheck"">Edit Mode</label>
            </td>
        </tr>" + QuotesWarningRow);
            RenderSuccessCodesRow(w, editing);
            RenderActionRows(w, editing);
            w.Write(@"
    </table> 
</div>
");
        }

        /// <summary>
        /// True for a condition of type "Registry" whose SpecificationTwo is null; such rows are
        /// shown as "(Default)" both in the seeded JSON and in the table. object.Equals compares
        /// the column value with the text "Registry" by value, so a DBNull or differently cased
        /// type name gives false.
        /// </summary>
        private static bool IsDefaultRegistryValue(DataRow condition) {
            return Equals(condition["ConditionType"], "Registry") && condition.IsNull("SpecificationTwo");
        }

        /// <summary>
        /// Writes one option per condition name, with ConditionNameID as value and ConditionName as
        /// text; used for the Condition dropdown of the first three condition-type panels.
        /// </summary>
        private void RenderConditionNameOptions(HtmlTextWriter w, DataRowCollection names) {
            foreach (DataRow name in names) {
                w.Write("\r\n                                                            <option value=\"" + Encode(name["ConditionNameID"]) + "\">" + Encode(name["ConditionName"]) + "</option>");
            }
        }

        /// <summary>
        /// Returns the error span and Save link row that ends each condition-type panel. The
        /// rel="conditionTbl" attribute is included only when withRel is true; the second panel
        /// passes false and is the one written without it. Every Save link carries addConditionBtn,
        /// which the section script binds to saveCondition.
        /// </summary>
        private static string ConditionSaveRow(bool withRel) {
            return @"
                                            <tr><td><span style=""color: red; white-space: nowrap"" class=""errorMessage""></span></td><td><a class=""AddForm btn verySmallTopMargin addConditionBtn"" title=""Add Condition"" href=""#"" " + (withRel ? @"rel=""conditionTbl"" " : "") + @"style=""float: right; margin-right: 2px;"">Save</a></td></tr>";
        }

        /// <summary>
        /// Writes the condition section. Its script keeps createdConditions, a map from condition
        /// ID (or a new_N key for unsaved ones) to an array of type ID, condition ID, specification
        /// one, specification two, condition name ID, value and an empty slot, and after each
        /// change serializes the map into the hidden conditions field. The conditionTbl rows only
        /// display that map; the hidden field is what the step form posts.
        /// </summary>
        private void RenderConditionSection(HtmlTextWriter w, bool editing) {
            // Prefix prepended to every image URL in this section's markup and script.
            var prefix = LS.General.PathPrefix();
            w.Write(@"
<div id=""condition"" class=""typeSection"">
    <script type=""text/javascript"">
        var createdConditions = {};

        var indexes = {
            conditionType: 0,
            conditionID: 1,
            specificationOne: 2,
            specificationTwo: 3,
            condition: 4,
            value: 5,
            edit: 6,
            del: 7
        };

        $(document).ready(
            function () {
                window.tables[""conditionTbl""] = MakeConfigtablesArray(""#conditionTbl"", ""DeploymentActions.aspx"", {
                    ""aoColumnDefs"": [
                        {
                            ""fnRender"": function () {
                                var temp = $(""<div/>"");
                                var link = $(""<a/>"").addClass(""editlink"");
                                var img = $(""<img />"", { src: '" + prefix + @"images/edit.png'}).addClass(""left icon2"");
                                img.appendTo(link);
                                link.appendTo(temp);
                                return temp.html();
                            },
                            ""aTargets"": [indexes[""edit""]]
                        },
                        {
                            ""fnRender"": function () {
                                var temp = $(""<div/>"");
                                var link = $(""<a/>"").addClass(""deletelink"");
                                var img = $(""<img />"", { src: '" + prefix + @"images/delete16.png'}).addClass(""left icon2"");
                                img.appendTo(link);
                                link.appendTo(temp);
                                return temp.html();
                            },
                            ""aTargets"": [indexes[""del""]]
                        }
                    ],
                    ""aaSorting"": [[1, ""asc""]]
                },"""")[""conditionTbl""];

                window.tables[""conditionTbl""].newRowCount = 0;
                $("".addConditionBtn"").off(""click"");
                $('#addCondition').hide();
                setTypeForm(""conditionTypeSection1"", $("".conditionTypeSection""));
");
            // Existing conditions are seeded into createdConditions only for editStep, inside the
            // document-ready function, so the hidden field written right after already contains
            // them before the user changes anything.
            if (Request["action"] == "editStep") {
                foreach (DataRow condition in StepConditions.Rows) {
                    // Default registry values are seeded as the literal "(Default)", matching the
                    // table cell, instead of an empty string.
                    string specificationTwo = IsDefaultRegistryValue(condition)
                        ? "(Default)"
                        : HttpUtility.JavaScriptStringEncode(condition["SpecificationTwo"].ToString());
                    // Strings go into double-quoted JavaScript literals through
                    // JavaScriptStringEncode; the type ID is HTML-encoded inside quotes, while the
                    // condition ID and name ID are HTML-encoded and written unquoted, so they are
                    // expected to be numbers. Example: condition 12 of type 1 with name 7 emits
                    // ["1", 12, "dir", "app.exe", 7, "5.0", ''] and stores it under
                    // createdConditions[12].
                    w.Write(@"
                var condition = [""" + Encode(condition["ConditionTypeID"]) + @""", " + Encode(condition["ConditionID"]) + @",
                    """ + HttpUtility.JavaScriptStringEncode(condition["SpecificationOne"].ToString()) + @""",
                    """ + specificationTwo + @""",
                    " + Encode(condition["ConditionNameID"]) + @",
                    """ + HttpUtility.JavaScriptStringEncode(condition["Value"].ToString()) + @""", ''];
                createdConditions[" + Encode(condition["ConditionID"]) + @"] = condition;");
                }
            }
            // The rest of the script wires the condition editor. saveCondition reads the enabled
            // inputs and selects of the chosen type panel and, for types 1 and 2, requires both
            // specifications, plus a value when the type 1 condition name is 7 to 10 or the type 2
            // name is 3 or 4. A valid new condition gets the key new_N and a table row; an edit
            // (conditionIDHdn set) overwrites the map entry and the matching row's cells. doDelete
            // removes both row and entry, and every path rewrites the hidden JSON.
            w.Write(@"
                $(""#conditionHdn"").val(JSON.stringify(createdConditions));
            }
        );

        $(document).on(""change"", ""#conditionTypeDrp"", function () {
            var type = $(this).find(""option:selected"").val();
            setTypeForm(""conditionTypeSection""+type, $("".conditionTypeSection""));
            swapCondition(""#conditionTypeSection""+type+"" select"");
        });


        $('#addBtn').click(
            function () {
                $('#addCondition').hide();
                resetInput();
                conditionOpen = true;
                $('#addCondition').show();
            }
        );

        $(""#close"").on(""click"", function() {
            $('#addCondition').hide();
            conditionOpen = false;
            resetInput();
        });

        $("".deletelink"").on(""click"", function () {
            doDelete(this);
        });

        $("".editlink"").on(""click"", function () {
            showEdit(this);
        });

        $("".addConditionBtn"").on(""click"", function (event) {
            var success;
            event.preventDefault();
            success = saveCondition();
            if(success) {
                conditionOpen = false;
                $('#addCondition').hide();
                resetInput();
            }

        });

        function saveCondition() {
            var valid = true;

            var conditionTypeID =  $(""#addConditionTbl #conditionTypeDrp"").val();
            var conditionType =  $(""#addConditionTbl #conditionTypeDrp option:selected"").text();

            var textBars = $(""#conditionTypeSection""+ conditionTypeID +"" input:enabled"");
            var drpdwns = $(""#conditionTypeSection""+ conditionTypeID +"" select:enabled"");
            var values = {};
            textBars.each(function () {
                values[this.name] = $(this).val();
            });

            drpdwns.each(function () {
                var selected = $(this).find(""option:selected"");
                values[this.name] = selected.text();
                values[this.name + ""ID""] = selected.val();
            });

            var specificationOne;
            var specificationTwo;
            var value;
            var conditionName = values.conditionID;

            if (values.specificationOne != undefined) {
                specificationOne = values.specificationOne;
            } else {
                specificationOne = """";
            }
            if (values.specificationTwo != undefined) {
                specificationTwo = values.specificationTwo;
            } else {
                specificationTwo = """";
            }
            if (values.value != undefined) {
                value = values.value;
            } else {
                value = """";
            }

            if(conditionTypeID == 1 || conditionTypeID == 2) {
                var message= """";
                if(specificationOne == """") {
                    valid = false;
                    if(conditionTypeID == 1) {
                        message = ""Path must be filled in. "";
                    }else {
                        message = ""Key name must be filled in. "";
                    }
                }
                if(specificationTwo == """") {
                    valid = false;
                    if(conditionTypeID == 1) {
                        message += ""File name must be filled in. "";
                    }else {
                        message += ""Value name must be filled in. "";
                    }
                }


                if(conditionTypeID == 1) {
                    if((conditionName == 7 || conditionName == 8 || conditionName == 9 || conditionName == 10) && value == """") {
                        valid = false;
                        message += ""Version must be filled in."";
                    }
                }else {
                    if((conditionName == 3 || conditionName == 4) && value == """") {
                        valid = false;
                        message += ""Value must be filled in. "";
                    }
                }

                $("".errorMessage"").html(message);
            }

            if(valid) {
                if ($('#conditionIDHdn').val() == """" || $('#conditionIDHdn').val() == {}) {
                    var rowCount = window.tables[""conditionTbl""].newRowCount + 1;
                    var condition = [conditionTypeID, ""new_"" + rowCount, values.specificationOne, values.specificationTwo, values.conditionID, values.value, ''];
                    createdConditions[""new_"" + rowCount] = condition;
                    var row = { ""AddedRows"": [[conditionType, ""new_"" + rowCount, htmlEncode(specificationOne), htmlEncode(specificationTwo), values.condition != undefined? values.condition : """", htmlEncode(value), '']] };
                    AddtoTable(window.tables[""conditionTbl""], row);
                } else {
                    condition = [conditionTypeID, $('#conditionIDHdn').val(), values.specificationOne, values.specificationTwo, values.conditionID, values.value, ''];
                    createdConditions[$('#conditionIDHdn').val()] = condition;
                    var editrow = $(""#conditionTbl td[axis='conditionID']:contains(""+$('#conditionIDHdn').val()+"")"").parent();
                    editrow.find(""td[axis='conditionType']"").text(conditionType);
                    editrow.find(""td[axis='specificationOne']"").text(specificationOne);
                    editrow.find(""td[axis='specificationTwo']"").text(specificationTwo);
                    editrow.find(""td[axis='condition']"").text(values.condition != undefined? values.condition : """");
                    editrow.find(""td[axis='value']"").text(value);
                }

                $(""#conditionHdn"").val(JSON.stringify(createdConditions));

                $("".deletelink"").unbind().on(""click"", function () {
                    doDelete(this);
                });

                $("".editlink"").unbind().on(""click"", function () {
                    showEdit(this);
                });

            }
            return valid;
        }

        $("".conditionDrp"").on(""change"",function () {
            swapCondition(this);
        });

        function swapCondition(selectBox) {
            var val = $(selectBox).val();
            var txt = $(selectBox).parents().eq(2).find("".valueTxt"");
            var title = $(selectBox).parents().eq(2).find("".valueTitle"");
            if(val == 1 || val == 2 ) {
                txt.prop(""disabled"", true);
                txt.addClass(""disabled"");
                txt.hide();
                title.hide();
            }else {
                txt.prop(""disabled"", false);
                txt.removeClass(""disabled"");
                txt.show();
                title.show();
            }
        }

        function doDelete(deleteLink) {
            var data = GetSubmitJSONrow($(deleteLink).parent(), deleteLink.rel);
            var datatble = $(deleteLink).closest('#conditionTbl').dataTable();
            var row = $(deleteLink).closest(""tr"").get(0);
            datatble.fnDeleteRow(row);
            if (datatble.fnGetData().length == 1) {
                $('#conditionTbl').hide();
            }
            delete createdConditions[data.conditionID];
            $(""#conditionHdn"").val(JSON.stringify(createdConditions));
        }

        function showEdit(editLink) {
            var data = GetSubmitJSONrow($(editLink).parent(), editLink.rel);
            var typeOption = $(""#conditionTypeDrp option"").filter(function () {
                return $(this).html() == data.conditionType;
            });

            var type = typeOption.val();

            var conditionOption = $(""#conditionTypeSection"" + type + "" .conditionDrp option"").filter(function () {
                return $(this).html() == data.condition;
            });

            var valueOption = $(""#conditionTypeSection"" + type + "" .valueDrp option"").filter(function () {
                return $(this).html() == data.value;
            });

            $('#addCondition').hide();
            typeOption.prop(""selected"", true);
            conditionOption.prop(""selected"", true);
            valueOption.prop(""selected"", true);
            $(""#conditionTypeSection"" + type + "" .specificationOneTxt"").val(htmlDecode(data.specificationOne));
            $(""#conditionTypeSection"" + type + "" .specificationTwoTxt"").val(htmlDecode(data.specificationTwo));
            $(""#conditionTypeSection"" + type + "" .valueTxt"").val(htmlDecode(data.value));
            setTypeForm(""conditionTypeSection""+type, $("".conditionTypeSection""));
            swapCondition(""#conditionTypeSection""+type+"" select"");
            $('#conditionIDHdn').val(data.conditionID);
            conditionOpen = true;
            $('#addCondition').show();
        }

        function resetInput() {
            $(""#conditionTypeDrp"").val(1);
            $("".conditionDrp"").val(1);
            $('#addCondition').find(""input"").val("""");
            $("".errorMessage"").empty();
            setTypeForm(""conditionTypeSection1"", $("".conditionTypeSection""));
            swapCondition(""#conditionTypeSection1 select"");
        }

    </script>

    <style>
        .editlink, .deletelink {
            cursor: pointer;
        }
    </style>
    <input id=""packageID"" type=""hidden"" name=""packageID"" value=""" + Encode(Request["packageID"]) + @""" />
    <input id=""stepID"" type=""hidden"" name=""stepId"" value=""" + Encode(Request["stepId"]) + @""" />
    <table class=""contentTbl addStepTbl"">");
            // Only the Step Name row precedes the conditions; this section has no success codes.
            RenderStepNameRow(w, editing);
            w.Write(@"
        <tr>
        </tr>
        <tr>
            <td>
                <label class=""bold"">Conditions</label>
            </td>
        </tr>
        <tr>
            <td>
                <a id=""addBtn"" class=""btn"" >
                    <img width=""10"" height=""10"" style=""padding-top: 2px"" src=""" + prefix + @"images/plus.png""> &nbsp;Add Condition
                </a>
            </td>
        </tr>
        <tr>
            <td colspan=""2"" style=""padding-top:0px"">
                <input type=""hidden"" name=""conditions"" id=""conditionHdn"" />
                <div id=""addCondition"" style=""border: 1px solid #999999; padding: 10px; margin-top: 10px;"">
                    <input type=""hidden"" id=""conditionIDHdn"" />
                        <table id=""addConditionTbl"" style=""width: 100%;"">
                            <tr>
                                <td colspan=""2""><a id=""close"" style=""float: right; cursor: pointer""><img  src=""" + prefix + @"images/closesmall.png"" /></a></td>
                            </tr>
                            <tr>
                                <td style=""width: 86px;"">
                                    <label class=""bold"">ConditionType</label>
                                </td>
                                <td colspan=""2"">
                                    <select name=""conditionType"" id=""conditionTypeDrp"" class=""stylish"">");
            // Condition types come from ConditionTypes; the option values are the numbers the
            // script appends to conditionTypeSection to pick a panel, so they have to match the
            // panel ids 1 to 4 written below.
            foreach (DataRow conditionType in ConditionTypes.Rows) {
                w.Write("\r\n                                            <option  value=\"" + Encode(conditionType["ConditionTypeID"]) + "\">" + Encode(conditionType["TypeName"]) + "</option>");
            }
            w.Write(@"
                                    </select>

                                </td>
                            </tr>
                            <tr>
                                <td colspan=""2"">
                                    <div class=""lijntje verySmallVerticalMargin"" style=""width: 100%;""></div>
                                    <div id=""conditionTypeSection1"" class=""conditionTypeSection"">
                                        <table style=""width: 100%"">
                                            <tr><td style=""width: 100px"" class=""bold"">Path</td></tr>
                                            <tr><td colspan=""2""><input type=""text"" class=""specificationOneTxt stylish"" name=""specificationOne"" style=""width: 437px;"" spellcheck=""false""/></td></tr>
                                            <tr><td style=""width: 100px"" class=""bold"">File Name</td></tr>
                                            <tr><td colspan=""2""><input type=""text"" class=""specificationTwoTxt stylish"" name=""specificationTwo"" style=""width: 437px;"" spellcheck=""false""/></td></tr>
                                            <tr><td class=""bold"">Condition</td></tr>
                                            <tr><td><select name=""condition"" class=""conditionDrp stylish"">");
            // ConditionNames is indexed by condition type number: panel 1 lists ConditionNames[1],
            // panel 2 ConditionNames[2] and panel 3 ConditionNames[3]; panel 4 lists values
            // instead of names.
            RenderConditionNameOptions(w, ConditionNames[1].Rows);
            w.Write(@"
                                                    </select>
                                                </td>
                                            </tr>
                                            <tr><td><span class=""valueTitle bold"">Version</span></td></tr>
                                            <tr><td colspan=""2""><input type=""text"" class=""valueTxt stylish"" name=""value"" style=""width: 437px;"" spellcheck=""false""/></td></tr>" + ConditionSaveRow(true) + @"
                                        </table>
                                    </div>
                                    <div id=""conditionTypeSection2"" class=""conditionTypeSection"">
                                        <table style=""width: 100%"">
                                            <tr><td style=""width: 100px"" class=""bold"">Key Name</td></tr>
                                            <tr><td colspan=""2""><input type=""text"" class=""specificationOneTxt stylish"" name=""specificationOne"" style=""width: 437px;"" spellcheck=""false""/></td></tr>
                                            <tr><td style=""width: 100px"" class=""bold"">Value Name</td></tr>
                                            <tr><td colspan=""2""><input type=""text"" class=""specificationTwoTxt stylish"" name=""specificationTwo"" style=""width: 437px;"" spellcheck=""false""/></td></tr>
                                            <tr><td class=""bold"">Condition</td></tr>
                                            <tr><td><select name=""condition"" class=""conditionDrp stylish"">");
            RenderConditionNameOptions(w, ConditionNames[2].Rows);
            w.Write(@"
                                                    </select>
                                                </td>
                                            </tr>
                                            <tr><td><span class=""valueTitle bold"">Value</span></td></tr>
                                            <tr><td colspan=""2""><input type=""text"" class=""valueTxt stylish"" name=""value"" style=""width: 437px;"" spellcheck=""false""/></td></tr>" + ConditionSaveRow(false) + @"
                                        </table>
                                    </div>
                                    <div id=""conditionTypeSection3"" class=""conditionTypeSection"">
                                        <table style=""width: 100%"">
                                            <tr><td class=""bold"">Condition</td></tr>
                                            <tr><td><select name=""condition"" class=""conditionDrp stylish"">");
            RenderConditionNameOptions(w, ConditionNames[3].Rows);
            w.Write(@"
                                                    </select>
                                                </td>
                                            </tr>" + ConditionSaveRow(true) + @"
                                        </table>
                                    </div>
                                    <div id=""conditionTypeSection4"" class=""conditionTypeSection"">
                                        <table style=""width: 100%"">
                                            <tr><td class=""bold"">Value</td></tr>
                                            <tr><td>
                                                    <select name=""value"" class=""valueDrp stylish"">");
            // The fourth panel offers each entry of oss as both value and text; saveCondition
            // stores the selected option's text as the condition value.
            foreach (string os in oss) {
                w.Write("\r\n                                                            <option value=\"" + Encode(os) + "\">" + Encode(os) + "</option>");
            }
            w.Write(@"
                                                    </select>
                                                </td>
                                            </tr>" + ConditionSaveRow(true) + @"
                                        </table>
                                    </div>
                                </td>
                            </tr>
                        </table>
                </div>
            </td>
        </tr>
        <tr>
            <td colspan=""2"" style=""padding-top:0px;padding-right: 0px;"">
                <table id=""conditionTbl"" class=""configtable dataTable smallTopMargin"" style=""width:504px"">
                    <thead class=""tableHeader"">
                        <tr>
                            <th>
                                <span>Condition Type</span>
                            </th>
                            <th class=""dummy"">
                            </th>
                            <th>
                                <span>Path / Key Name</span>
                            </th>
                            <th>
                                <span>File Name / Name Value</span>
                            </th>
                            <th>
                                <span>Condition</span>
                            </th>
                            <th>
                                <span>Value</span>
                            </th>
                            <th></th>
                            <th>
                            </th>
                        </tr>
                    </thead>
                    <tbody>");
            // Existing conditions are also written as table rows whose axis attributes name the
            // cells GetSubmitJSONrow reads back for edit and delete; the row id is the
            // ConditionID, the same key used in createdConditions.
            if (StepConditions != null) {
                foreach (DataRow condition in StepConditions.Rows) {
                    w.Write(@"
                        <tr id=""" + Encode(condition["ConditionID"]) + @""">
                            <td class=""lock"" axis=""conditionType"">" + Encode(condition["ConditionType"]) + @"</td>
                            <td class=""dummy"" axis=""conditionID"">" + Encode(condition["ConditionID"]) + @"</td>
                            <td class=""lock shortendText bigTd"" style=""max-width: 300px"" axis=""specificationOne"">" + Encode(condition["SpecificationOne"].ToString()) + @"</td>
                            <td class=""lock shortendText mediumTd"" style=""max-width: 150px"" axis=""specificationTwo"">");
                    // Same "(Default)" rule as the seeded JSON, so the table cell and the map
                    // entry agree.
                    if (IsDefaultRegistryValue(condition)) {
                        Response.Write("(Default)");
                    } else {
                        Response.Write(HttpUtility.HtmlEncode(condition["SpecificationTwo"].ToString()));
                    }
                    w.Write(@"</td>
                            <td class=""lock"" axis=""condition"">" + Encode(condition["ConditionName"]) + @"</td>
                            <td class=""lock shortendText mediumTd"" axis=""value"">" + Encode(condition["Value"]) + @"</td>
                            <td></td>
                            <td></td>
                        </tr>");
                }
            }
            // The trailing row with class dummy is written even when StepConditions is null or
            // empty, so the table always has a row carrying every axis cell.
            w.Write(@"
                        <tr class=""dummy"">
                            <td class=""lock"" axis=""conditionType""></td>
                            <td class=""dummy"" axis=""conditionID""></td>
                            <td class=""lock shortendText bigTd"" axis=""specificationOne""></td>
                            <td class=""lock shortendText mediumTd"" axis=""specificationTwo""></td>
                            <td class=""lock"" axis=""condition""></td>
                            <td class=""lock shortendText mediumTd"" axis=""value""></td>
                            <td></td>
                            <td></td>
                        </tr>
                    </tbody>
                </table>
            </td>
        </tr>");
            // The condition section ends with the action rows only.
            RenderActionRows(w, editing);
            w.Write(@"
    </table>
</div>
");
        }

        /// <summary>
        /// Writes the MSI uninstaller section. The softTable DataTable loads its rows from this
        /// page with action=getsoftwarelist (server-side, unpaged, all rows), and a clicked row's
        /// name and version are copied into softNameTxt and versionTxt, which post as MSIName and
        /// MSIVersion. The row click handler is removed before it is bound, so reloading the dialog
        /// does not stack handlers.
        /// </summary>
        private void RenderMsiUninstallerSection(HtmlTextWriter w, bool editing) {
            w.Write(@"
<div id=""MSIUninstaller"" class=""typeSection"">
    <script type=""text/javascript"">
        var softTable = $('#softTable').dataTable({
            ""bPaginate"":   false,
            ""bServerSide"": true,
            ""sAjaxSource"": ""DeploymentActions.aspx?action=getsoftwarelist"",
            ""bScrollCollapse"": true,
            ""width"": 450,
            ""bAutoWidth"": false, //speed boost
            ""bDeferRender"": true, //speed boost
            ""iDisplayLength"": -1,
            ""sScrollY"": 125,
            ""fnInitComplete"": function (oSettings, json) {");
            if (editing) {
                // When editing, the stored version and name are JavaScript-escaped and then
                // HTML-encoded before being placed in string literals; once the table has loaded,
                // the row whose first cell equals the name and second cell equals the version is
                // marked selectedrow.
                string version = Encode(HttpUtility.JavaScriptStringEncode(StepText("MSIVersion")));
                string name = Encode(HttpUtility.JavaScriptStringEncode(StepText("MSIName")));
                w.Write(@"
                $(""#softTable.selecttable tbody tr"").filter(function(){return ($(this).find(""td:nth-child(2)"").text()==""" + version + @""" && $(this).find(""td:nth-child(1)"").text()==""" + name + @""")}).addClass(""selectedrow"");");
            }
            // Each search box filters softTable by the index of its header cell, so the name box
            // filters column 0 and the version box column 1.
            w.Write(@"

                $("".colsearch"").on(""keyup cut paste"", function (parameters) { softTable.fnFilter(this.value, $(this).parent().index()); });

                $(document).off(""click"", ""#softTable.selecttable tbody tr"");
                $(document).on(""click"", ""#softTable.selecttable tbody tr"", function (event) {
                    $(""#softTable.selecttable tbody tr"").removeClass(""selectedrow"");
                    if (!$(this).hasClass(""selectedrow"")) $(this).addClass(""selectedrow"");
                    $(""#softNameTxt"").val($(this).find(""td:nth-child(1)"").html());
                    $(""#versionTxt"").val($(this).find(""td:nth-child(2)"").html());
                });
            },
            ""aoColumns"": [
                { ""sWidth"": ""250px"" },
                { ""sWidth"": ""200px"" }
            ]
        });

        $(document).ready(function () {
            $("".info"").tooltip();
        });
    </script>
    <table class=""contentTbl addStepTbl"">");
            RenderStepNameRow(w, editing);
            w.Write(@"
            <tr>
                <td colspan=""2"">
                    <span class=""bold"">Software</span>
                </td>
            </tr>
            <tr>
                <td colspan=""2"">
                    <div class=""lijntje""></div>
                </td>
            </tr>
            <tr>
                <td colspan=""2"">
                        <table class=""dataTable selecttable"" id=""softTable"">
                            <thead>
                                <tr>
                                    <th style=""white-space: nowrap; width: 300px;"">Software Name</th>
                                    <th>Version</th>
                                </tr>
                                <tr>
                                    <th><input type=""text"" id=""softNameSearch"" class=""colsearch stylish"" style=""width:260px"" spellcheck=""false""/></th>
                                    <th><input type=""text"" id=""versionSearch"" class=""colsearch stylish"" style=""width: 179px"" spellcheck=""false""/></th>
                                </tr>
                            </thead>
                            <tbody>
                            </tbody>
                        </table>
                </td>
            </tr>
            <tr>
                <td>
                    <span class=""bold"">Software Name</span>
                </td>
                <td>
                    <input id=""softNameTxt"" class=""dialogTxt stylish"" name=""MSIName"" value=""");
            // The name and version boxes are filled from the stored MSIName and MSIVersion when
            // editing, whether or not a matching row is found in softTable.
            WriteStepAttribute(editing, "MSIName");
            w.Write(@"""/>
                    <img class=""info"" style=""position: relative;top: 3px;margin-left: 5px;"" src=""" + LS.General.PathPrefix() + @"images/unknown16.png"" title=""You can use '%' as wildcard in the software name and version. When multiple softwares are found, only one will be uninstalled. e.g: %firefox 5.%""/>
                </td>
            </tr>
            <tr>
                <td>
                    <span class=""bold"">Software Version</span>
                </td>
                <td>
                    <input id=""versionTxt"" class=""dialogTxt stylish"" name=""MSIVersion"" value=""");
            WriteStepAttribute(editing, "MSIVersion");
            w.Write(@"""/>
                </td>
            </tr>
            <tr>
                <td colspan=""2"">
                    <div class=""lijntje""></div>
                </td>
            </tr>");
            RenderSuccessCodesRow(w, editing);
            RenderActionRows(w, editing);
            w.Write(@"
        </table>
</div>
");
        }

        /// <summary>
        /// Render delegate of the new package form: static fields with a default timeout of 15
        /// minutes and 0 hours (spinner limits 59 and 47), Shutdown and Reboot unticked with their
        /// delay spinners disabled at 15 seconds, rescan off and run mode -1 (Select On
        /// Deployment). The two shutdownOption boxes share a name and act as radio buttons through
        /// the click binding in RenderAddPackageDialog.
        /// </summary>
        private void RenderNewPackageForm(HtmlTextWriter w, Control container) {
            w.Write(@"
    <table class=""contentTbl addStepTbl"">
        <tr>
            <td>
                <span class=""bold"">Package Name</span>
            </td>
        </tr>
        <tr>
            <td colspan=""2"" style=""padding-right: 0px"">
                <input type=""text"" name=""packageName"" class=""dialogTxt stylish"" spellcheck=""false""/>
            </td>
        </tr>
        <tr>
            <td>
                <span class=""bold"">Description</span>
            </td>
        </tr>
        <tr>
            <td colspan=""2"" style=""padding-right: 0px"">
                <textarea name=""description"" rows=""4"" class=""dialogTxtarea stylish"" spellcheck=""false""></textarea>
            </td>
        </tr>
        <tr>
            <td>
                <label class=""bold"">Options</label>
            </td>
        </tr>
        <tr>
            <td style=""width: 105px"">Maximum Duration Per Asset</td>
            <td>
                <span>
                    <input class=""spinner"" name=""timeOutMins"" min=""0"" max=""59"" value=""15"" style=""width: 25px;""/>
                    <span>Mins</span>
                </span>
                <span style=""margin-left: 7px;"">
                    <input class=""spinner"" name=""timeOutHours"" min=""0"" max=""47"" value=""0"" style=""width: 25px;""/>
                    <span>Hours</span>
                </span>
                <img class=""infoIcon"" src=""" + LS.General.PathPrefix() + @"images/warning.gif""/>
            </td>
        </tr>
        <tr>
            <td>
                <label>Final Action</label>
            </td>
            <td>
                <div>
                    <input class=""shutdownOption"" id=""shutdownCheck"" type=""checkbox"" name=""shutdownOption"" value=""1"" /> <label for=""shutdownCheck"">Shutdown</label>
                    <input class=""shutdownOption"" id=""rebootCheck"" type=""checkbox"" name=""shutdownOption"" value=""2"" /> <label for=""rebootCheck"">Reboot</label>
                </div>
                <div class=""verySmallVerticalMargin"">
                    <span class=""bold italic "">After</span>
                </div>
                <div>
                    <span>
                        <input id=""addSecSpn"" name=""shutdownSec"" class=""spinner shutdownSpinner"" min=""0"" value=""15"" style=""width: 25px;"" disabled/>
                        <span>Secs</span>
                    </span>
                    <span class=""verySmallLeftMargin"">
                        <input id=""addMinSpn"" name=""shutdownMin"" class=""spinner shutdownSpinner"" min=""0"" value=""0"" style=""width: 25px;"" disabled/>
                        <span>Mins</span>
                    </span>
                    <span class=""verySmallLeftMargin"">
                        <input id=""addHourSpn"" name=""shutdownHour"" class=""spinner shutdownSpinner"" min=""0"" value=""0"" style=""width: 25px;"" disabled/>
                        <span>Hours</span>
                    </span>
                </div>
            </td>
        </tr>
        <tr>
            <td><label for=""rescanChkbox"" >Rescan Assets</label></td>
            <td><input id=""rescanChkbox"" name=""rescan"" type=""checkbox"" value=""true""/></td>
        </tr>
        <tr>
            <td><span>Run Mode</span></td>
            <td><span style=""font-weight:bold"">User Defined</span></td>
        </tr>
        <tr>
            <td></td>
            <td>
                <input type=""radio"" name=""RunMode"" id=""chooseRbtn1"" value=""-1"" style=""margin-left: 0px"" checked/>
                <label for=""chooseRbtn1"">Select On Deployment</label>
            </td>
        </tr>
        <tr>
            <td></td>
            <td><span style=""font-weight:bold"">Predefined</span></td>
        </tr>
        <tr>
            <td></td>
            <td>
                <input type=""radio"" name=""RunMode"" id=""systemRbtn1"" value=""1"" style=""margin-left: 0px""/>
                <label for=""systemRbtn1"">System Account</label>
            </td>
        </tr>
        <tr>
            <td></td>
            <td>
                <input type=""radio"" name=""RunMode"" id=""credentialsRbtn1"" value=""2"" style=""margin-left: 0px""/>
                <label for=""credentialsRbtn1"">Scanning Credentials</label>
            </td>
        </tr>
        <tr>
            <td></td>
            <td>
                <input type=""radio"" name=""RunMode"" id=""loggedOnRbtn1"" value=""3"" style=""margin-left: 0px""/>
                <label for=""loggedOnRbtn1"">Currently Logged On</label>
            </td>
        </tr>
    </table>
    ");
        }

        /// <summary>
        /// Entry point for rendering. It sends no-cache headers, then picks one fragment by the
        /// action value; checks run in order and the first match returns. The dialog actions render
        /// only on a first request (not IsPostBack), and an action matching no branch writes
        /// nothing.
        /// </summary>
        private void RenderPage(HtmlTextWriter w, Control container) {
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;

            string action = Request["action"];
            // loadPackages is checked first and does not depend on IsPostBack.
            if (action == "loadPackages") {
                RenderPackageList(w);
                return;
            }
            // addStep and editStep share one dialog; the step form rendered inside it decides
            // between defaults and stored values.
            if ((action == "addStep" || action == "editStep") && !IsPostBack) {
                RenderStepDialog(w, container);
                return;
            }
            // addPackage renders the new package dialog only on its first request; a post back
            // with that action matches no later branch and writes nothing.
            if (action == "addPackage" && !IsPostBack) {
                RenderAddPackageDialog(w, container);
                return;
            }
            // The details view needs an id other than the empty string and a loaded
            // CurrentPackage; RenderPackageDetails splices that id into script unquoted.
            if (action == "getSteps" && Request["id"] != "" && CurrentPackage != null) {
                RenderPackageDetails(w);
                return;
            }
            // The import dialog is the last branch, so it needs no return.
            if (action == "LoadImportPackage" && !IsPostBack) {
                RenderImportDialog(w);
            }
        }

        /// <summary>
        /// Writes the package list with its DataTable setup. Each package row has hidden cells
        /// holding the Enabled text and the packageID, read back by the script through axis
        /// attributes; clicking a row loads that package's details into #packageDetails through
        /// action=getSteps after a 25 ms debounce, and clicking the trailing dummy row empties the
        /// details.
        /// </summary>
        private void RenderPackageList(HtmlTextWriter w) {
            var prefix = LS.General.PathPrefix();
            // The table's third column is re-rendered as an enable checkbox and the sixth as a
            // duplicate link built from the packageID in aData[4]; the insert callback gives a
            // newly added row its packageID as row id, and editCallback reloads the details half a
            // second after an edit.
            w.Write(@"
    <style type=""text/css"">
        #sharebtn {
            background: rgb(255, 238, 214);
        }

        #sharebtn:hover {
            background: rgb(255, 226, 185);
        }
    </style>
    <script type=""text/javascript"">
        var timeOut;
        $(document).ready(function () {

            window.tables = new Array();
            window.tables[""packageTbl""] = MakeConfigtablesArray(""#packageTbl"", ""DeploymentActions.aspx"", {
                    ""aoColumnDefs"": [
                        {
                            ""fnRender"": function(data) {
                                var temp = $(""<div/>"");
                                var img;
                                if(data.aData[1] == ""True"") {
                                    img = $(""<img />"", { src: """ + prefix + @"images/package.png""}).addClass(""icon2"");
                                }else {
                                    img = $(""<img />"", { src: """ + prefix + @"images/package_disabled.png""}).addClass(""icon2"");
                                }
                                img.appendTo(temp);
                                return temp.html();
                            },""aTargets"": [0]
                        },
                        {
                            ""fnRender"": function(data) {
                                var temp = $(""<div/>"");
                                var checkbox = $(""<input/>"", {type:""checkbox"",title:""enabled""});
                                if(data.aData[1] == ""True"") {
                                    checkbox.attr(""checked"", ""checked"");
                                }
                                checkbox.appendTo(temp);
                                return temp.html();
                            },""aTargets"": [2]
                        },
                        {
                            ""fnRender"": function(data) {
                                var temp = $(""<div/>"");
                                var link = $(""<a/>"", { href:""" + prefix + @"deployment/DeploymentActions.aspx?action=duplicatePackage&packageid=""+data.aData[4], rel:""packageTbl""});
                                var img = $(""<img />"", { src: """ + prefix + @"images/copy.png"",title: ""Duplicate Package"" }).addClass(""icon2"");
                                link.addClass(""duplicate table-action-push"");
                                img.appendTo(link);
                                link.appendTo(temp);
                                return temp.html();
                            },""aTargets"": [5]
                        }
                    ],
                    ""fnRowCallback"": function(row, data) {
                        if(data[1] != ""True"") {
                            $(row).addClass(""disabledRow"") ;
                        }
                        return row;
                    }
                },"""", function (randomData1,action,randomData2) {
                    var currentRow;
                    if(action == ""insert""){
                        var newid = randomData2[4];
                        currentRow = $(""#packageTbl td[axis='packageID']"").filter(function() {
                            if ($(this).text() == newid) {
                                return true;
                            } else {
                                return false;
                            }
                        }).parent();
                        currentRow.attr(""id"", newid);
                    }
                }, { editCallback : function (string, currentElement) {
                    var editid = $(currentElement).parent().find(""td[axis='packageID']"").text();
                    setTimeout(function () { $(""#packageDetails"").load(""" + prefix + @"deployment/DeploymentActions.aspx?action=getSteps&id="" + editid); }, 500);
                }})[""packageTbl""];

            //Highlight current page
            $(""#installLink"").addClass(""active"");

            //Load Package
            var id;
");
            // With at least one package, the script preselects one: the packageID from the
            // request, or the first row's when the request has none. With no packages, id stays
            // undefined and no row is highlighted.
            if (packages.Rows.Count != 0) {
                object selectedId = Request["packageID"] == null ? packages.Rows[0]["packageID"] : Request["packageID"];
                w.Write(@"
            id = """ + Encode(selectedId) + @""";

            $(""#packageTbl td[axis='packageID']"").filter(function() {
                return $(this).text() == id;
            }).parent().addClass(""selectedrow"");

            currentPackageID = id;
");
            }
            // The import button loads the import fragment into a temporary DialogLoader div and
            // opens it as a modal dialog; OK submits importForm, while Cancel and close destroy
            // and remove the div so the next import starts from a fresh element.
            w.Write(@"
            $(document).on(""change"", ""#packageTbl input[type='checkbox']"",function() {
                var row = $(this).parents().eq(1);
                var img = row.children().eq(0).find(""img"");
                if ($(this).is("":checked"")) {
                    row.removeClass(""disabledRow"");
                    img.attr(""src"", """ + prefix + @"images/package.png"");
                }else {
                    row.addClass(""disabledRow"");
                    img.attr(""src"", """ + prefix + @"images/package_disabled.png"");
                }
            });

            $(document).on(""click"", ""#packageTbl tbody td"", function (event) {
                var row = $(this).parent();
                if (!$(this).parent().hasClass(""dummy"")) {
                    id = $.trim(row.find(""td[axis='packageID']"").text());

                    window.clearTimeout(timeOut);
                    timeOut = window.setTimeout(function() {

                        $(""#packageDetails"").load(""" + prefix + @"deployment/DeploymentActions.aspx?action=getSteps&id="" + id, function() {
                            currentPackageID = id;
                            $("".selectedrow"").removeClass(""selectedrow"");
                            row.addClass(""selectedrow"");
                        });
                    },25);
                } else {
                    $(""#packageDetails"").empty();
                }
            });

            $(""#importBtn"").on(""click"", function(e) {
                e.preventDefault();
                $(""body"").append(""<div id='DialogLoader'></div>"");
                $(""#DialogLoader"").load(""" + prefix + @"deployment/DeploymentActions.aspx?action=LoadImportPackage"", function () {
                    $(""#DialogLoader"").dialog({
                        maxHeight: $(window).height(),
                        modal: ""true"",
                        title: ""Import"",
                        width: ""450px"",
                        resizable: false,
                        close: function () {
                            $(""#DialogLoader"").dialog('destroy');
                            $(""#DialogLoader"").remove();
                        },
                        buttons: {
                            ""OK"": function () {
                                $(""#importForm"").submit();
                            },""Cancel"" : function (){
                                $(""#DialogLoader"").dialog('destroy');
                                $(""#DialogLoader"").remove();
                            }
                        }
                    });
                });
            });
        });

    </script>
                <div>
                    <a rel=""packageTbl"" class=""AddForm btn"" title=""Add Package"" href=""" + prefix + @"deployment/DeploymentActions.aspx?action=addPackage"">
                        <img class=""icon"" src=""" + prefix + @"images/plus.png"" /><span> New Package</span>
                    </a>
                    <a class=""btn"" title=""Import Package"" href=""#"" id=""importBtn"" style=""margin-left: 5px"">
                        <img src=""" + prefix + @"images/import.png"" style=""width: 13px""/><span>&nbsp;Import</span>
                    </a>
                    <a class=""btn"" title=""Download Installers"" href=""" + InstallersUrl + @""" id=""sharebtn"" style=""margin-left: 5px;"" target=""_blank""><img src=""" + prefix + @"images/community2.png"" width=""13""/><span>&nbsp;Download more installers</span>
                    </a>
                </div>
                <div class=""leftContent"">
                    <table id=""packageTbl"" class=""configtable selectable"">
                        <thead>
                            <tr class=""tableHeader"">
                                <th style=""max-width: 18px; width: 18px""></th>
                                <th>Enable</th>
                                <th style=""max-width: 200px; width: 200px"">Packages</th>
                                <th class=""dummy""></th>
                                <th style=""max-width: 2018px; width: 18px""></th>
                                <th style=""max-width: 18px; width: 18px""></th>
                                <th class=""dummy""></th>
                            </tr>
                        </thead>
                        <tbody>");
            // Each row's hidden second cell holds Enabled as text; bool.ToString gives "True" or
            // "False", which is why the script compares aData[1] and data[1] with "True". The cast
            // to bool requires Enabled to be a non-null boolean column.
            foreach (DataRow package in packages.Rows) {
                bool enabled = (bool)package["Enabled"];
                w.Write("\r\n                            <tr id=\"" + Encode(package["packageID"]) + "\" ");
                WriteWhen(!enabled, "class ='disabledRow'");
                // Disabled packages get the disabledRow class and the greyed icon; the checkbox
                // change handler toggles the same pair client-side.
                w.Write(">\r\n                                <td><img src=\"" + prefix + (enabled ? "images/package.png" : "images/package_disabled.png") + "\" /></td>");
                w.Write(@"
                                <td class=""dummy"">" + Encode(package["enabled"].ToString()) + @"</td>
                                <td class=""enabled""></td>
                                <td class=""pName"" axis=""packageName"" style=""max-width: 200px; width: 200px"">" + Encode(package["packageName"]) + @"</td>
                                <td class=""dummy"" axis=""packageID"">" + Encode(package["packageID"]) + @"</td>
                                <td style=""max-width: 18px; width: 18px""></td>
                                <td style=""max-width: 18px; width: 18px"">
                                    <a href=""#"" rel=""delPackage"" class=""table-action-deletelink""><img src=""" + prefix + @"images/delete16.png"" class=""left icon2""/></a>
                                </td>
                            </tr>");
            }
            w.Write(@"
                            <tr class=""dummy"">
                                <td><img src=""" + prefix + @"images/package.png"" /></td>
                                <td class=""dummy""></td>
                                <td class=""enabled""></td>
                                <td class=""pName"" axis=""packageName"" style=""max-width: 200px""></td>
                                <td class=""dummy"" axis=""packageID"" ></td>
                                <td style=""max-width: 18px; width: 18px""></td>
                                <td style=""max-width: 18px; width: 18px"">
                                    <a href=""#"" rel=""delPackage"" class=""table-action-deletelink""><img src=""" + prefix + @"images/delete16.png"" class=""left icon2""/></a>
                                </td>
                            </tr>
                        </tbody>
                    </table>
                </div>
    ");
        }

        /// <summary>
        /// Writes the step dialog: a document-ready script that shows the right type section and
        /// fills or regenerates the command boxes, followed by the step form rendered from
        /// container.Controls[0].
        /// </summary>
        private void RenderStepDialog(HtmlTextWriter w, Control container) {
            bool editing = Request["action"] == "editStep";
            // displayMsi decides from the current install path whether the MSI options row is
            // shown before the spinners are set up.
            w.Write(@"
    <script type=""text/javascript"">
        $(document).ready(
            function () {
                displayMsi($('#pathTxt'),$('#msiRow'));
                $("".spinner"").spinner();
                $("".spinner"").numeric();
");
            // With a stepId, the step is looked up in steps by primary key, so steps needs a
            // primary key on the step ID for Rows.Find, and its StepType is passed to setTypeForm.
            // Without one, the literal "installer", the id of the installer section, is passed.
            if (Request["stepId"] != null) {
                w.Write("                setTypeForm(\"" + Encode(steps.Rows.Find(Request["stepId"])["StepType"]) + "\",$(\".typeSection\"),\".conditionTypeSection\");\r\n");
            } else {
                w.Write("                setTypeForm(\"installer\", $(\".typeSection\"),\".conditionTypeSection\");\r\n");
            }
            // Changing the Action dropdown switches section by the option's text and resets and
            // closes the condition editor, so a half-filled condition does not carry over to
            // another type.
            w.Write(@"
                $(document).on(""change"", ""#typeDrp"", function () {
                    var type = $.trim($(this).find(""option:selected"").text());
                    setTypeForm(type, $("".typeSection""), "".conditionTypeSection"");
                    resetInput();
                    conditionOpen = false;
                    $('#addCondition').hide();
                });
");
            // A step saved in edit mode keeps its hand-edited command: bool.Parse reads editmode,
            // which must be the text True or False, and the StepType number picks which section's
            // Edit Mode box to tick and fill.
            if (editing && bool.Parse(StepText("editmode"))) {
                // Escaped for the double-quoted JavaScript literal passed to .val().
                string commandLine = HttpUtility.JavaScriptStringEncode(StepText("Commandline"));
                switch (int.Parse(StepText("StepType"))) {
                    // Type 1 fills the installer command and locks its inputs; only the kill and
                    // script commands are regenerated, so createInstallCommand cannot overwrite
                    // the stored text.
                    case 1:
                        w.Write(@"
                $(""#installCustomCheck"").prop(""checked"",true);
                $(""#installCommandTxt"").val(""" + commandLine + @""");
                enableField(true, $('#installCommandTxt'));
                enableField(false, $('#pathTxt, #paramTxt'));
                $('#noRestartChk, #quietChk, #installRbtn, #repairRbtn, #uninstallRbtn').prop(""disabled"",true);
                $('#noRestartChk, #quietChk, #installRbtn, #repairRbtn, #uninstallRbtn').addClass(""disabled"");
                createKillCommand();
                createScriptCommand();
");
                        break;
                    // Type 3 does the same for the kill section and regenerates the installer and
                    // script commands instead.
                    case 3:
                        w.Write(@"
                $(""#killCustomCheck"").prop(""checked"",true);
                $(""#killCommandTxt"").val(""" + commandLine + @""");
                enableField(true, $('#killCommandTxt'));
                enableField(false, $('#processTxt'));
                $('#forceCheck, #childKillCheck').prop(""disabled"",true);
                $('#forceCheck, #childKillCheck').addClass(""disabled"");
                createInstallCommand();
                createScriptCommand();
");
                        break;
                    // Type 4 does the same for the script section. Any other type in edit mode
                    // matches no case, and none of the create*Command calls are written.
                    case 4:
                        w.Write(@"
                $(""#scriptCustomCheck"").prop(""checked"",true);
                $(""#scriptCommandTxt"").val(""" + commandLine + @""");
                enableField(true, $('#scriptCommandTxt'));
                enableField(false, $('#scriptPathTxt, #scriptParamsTxt'));
                createInstallCommand();
                createKillCommand();
");
                        break;
                }
            } else {
                // Steps not in edit mode, and all new steps, regenerate every command from the
                // inputs the step form has already prefilled.
                w.Write(@"
                createInstallCommand();
                createKillCommand();
                createScriptCommand();
");
            }
            w.Write(@"
            }
        );
    </script>
<div id=""StepDialogContent"" class=""smallGeneralMargin"" style=""font-size:12px;"">
");
            // Controls[0] is the step form added first in FrameworkInitialize; rendering it runs
            // RenderStepForm inside the form tag.
            container.Controls[0].RenderControl(w);
            w.Write("\r\n</div>\r\n  ");
        }

        /// <summary>
        /// Writes the new package dialog: spinner setup with the shutdown spinners disabled until
        /// Shutdown or Reboot is ticked, typing blocked on spinners so values change through the
        /// spinner controls, and the timeout tooltip, followed by the form from
        /// container.Controls[1].
        /// </summary>
        private void RenderAddPackageDialog(HtmlTextWriter w, Control container) {
            w.Write(@"
    <script type=""text/javascript"">

        $(document).ready(
            function () {
                $("".spinner"").spinner();
                $("".spinner"").numeric();
                $("".shutdownSpinner"").spinner(""disable"");
                var tooltip = """ + TimeoutWarning + @""";
                $("".infoIcon"").attr(""title"", tooltip);
                $("".infoIcon"").tooltip();

            });

        $("".spinner"").bind(""keydown"", function (event) {
            event.preventDefault();
        });

        $(""input.shutdownOption:checkbox"").click(
                    function () {
                        radioCheckbox($(this));
                    }
                );


        $("".shutdownOption"").on(""change"", function () {
            if ($("".shutdownOption"").is("":checked"")) {
                $("".shutdownSpinner"").spinner(""enable"");
            } else {
                $("".shutdownSpinner"").spinner(""disable"");
            }
        });

    </script>
<div class=""smallGeneralMargin"" style=""font-size: 12px"">
    ");
            // Controls[1] is the form added second in FrameworkInitialize, rendered through
            // RenderNewPackageForm.
            container.Controls[1].RenderControl(w);
            w.Write("\r\n</div>\r\n");
        }

        /// <summary>
        /// Writes one Success Action or Fail Action cell of the step table. The column must hold an
        /// integer text; the nr attribute keeps the raw value, the class adds greenText for -2 and
        /// redText for -3, and the text is the label for -1, -2 or -3 or "Step N" otherwise.
        /// Example: OnFailure "4" gives nr="4", class "lock " and the text Step 4.
        /// </summary>
        private void WriteStepActionCell(HtmlTextWriter w, DataRow step, string column, string axis) {
            int target = int.Parse(step[column].ToString());
            w.Write("\r\n                                <td axis=\"" + axis + "\" nr=\"" + Encode(step[column]) + "\" class=\"lock ");
            if (target == -2) {
                Response.Write("greenText");
            } else if (target == -3) {
                Response.Write("redText");
            }
            w.Write("\">\r\n                                    ");
            switch (target) {
                case -1:
                    Response.Write("Next");
                    break;
                case -2:
                    Response.Write("Stop (Success)");
                    break;
                case -3:
                    Response.Write("Stop (Failure)");
                    break;
                default:
                    Response.Write("Step " + step[column]);
                    break;
            }
            w.Write("\r\n                                </td>");
        }

        /// <summary>
        /// Returns "checked" or an empty string for the run mode radios, which are built by string
        /// concatenation rather than through WriteWhen.
        /// </summary>
        private static string Checked(bool condition) {
            return HttpUtility.HtmlEncode(condition ? "checked" : "");
        }

        /// <summary>
        /// Writes one package's details: its step table, editable name and description, options and
        /// audit info, with a script that saves each option as it changes by posting to this page
        /// under an edit action. Text and spinner edits wait 500 ms on the shared timeOut timer;
        /// checkboxes and radios post at once.
        /// </summary>
        private void RenderPackageDetails(HtmlTextWriter w) {
            var prefix = LS.General.PathPrefix();
            // The HTML-encoded id is spliced into script both inside string literals and as a bare
            // expression (for example "...&id=" + 12), so it has to be a number for the script to
            // parse and build the right URLs.
            string id = Encode(Request["id"]);
            // Hook passed both to the step table setup and to the Edit Step dialog: if a condition
            // editor is open it runs saveCondition first and blocks submission with an alert when
            // the condition is invalid, so an open but unsaved condition is not dropped.
            string preSubmitCheck = @"{preSubmitCheck : function () {
                    if(conditionOpen) {
                        var success = saveCondition();
                        if(success) {
                            resetInput();
                            conditionOpen = false;
                            $('#addCondition').hide();
                            return true;
                        }else {
                            CustomAlert(""The condition cannot be saved because it is invalid. Please correct it first."",""Invalid"",""error"");
                            return false;
                        }
                    }else {
                        return true;
                    }
                }
                }";
            // Script fragment placed at the top of the Deploy and Edit Step save callbacks: it
            // parses the response as JSON and, when Error is set, replaces any earlier message in
            // the dialog button pane with Emsg and returns false to keep the dialog open.
            string saveErrorHandling = @"var r = $.parseJSON(data);
                            if (r.Error) {
                                $("".ui-dialog-buttonpane .verror"").remove();
                                $("".ui-dialog-buttonpane"").prepend(""<div style='float: left;' class='verror'>  <span class='rred'>Error while saving:<br /> "" + r.Emsg + ""</span><br></div>"");

                                return false;
                            }";

            // imagePaths maps the type text in each row's fifth cell to an icon, and stepIndexes
            // gives the column positions used by the renderers and swapRow, so both follow
            // stepTbl's header order. swapRow finds the neighbouring row above or below, stepping
            // over the dummy row, and posts changeStepNr with both IDs and numbers; swapReady
            // blocks a second swap until the reloaded details have highlighted the two rows.
            w.Write(@"
<script type=""text/javascript"">
    var imagePaths = {
        Installer: """ + prefix + @"images/installer2.png"",
        Command: """ + prefix + @"images/terminal16.png"",
        KillProcess: """ + prefix + @"images/minus.png"",
        Script: """ + prefix + @"images/file.png"",
        Condition: """ + prefix + @"images/flag_green.png"",
        MSIUninstaller: """ + prefix + @"images/uninstaller.png""
    };

    var stepIndexes =
        {
            Icon:0,
            Nr:1,
            ID:2,
            Name:3,
            Type:4,
            Success:5,
            Failure:6,
            Navigation:7,
            Edit:8,
            Delete:9
        };

    var swapReady = true;
    var conditionOpen = false;

    $(document).ready(
        function () {
            window.tables[""stepTbl""] = MakeConfigtablesArray(""#stepTbl"", ""DeploymentActions.aspx"", {
                    ""aaSorting"" : [],
                    ""aoColumnDefs"": [
                        {
                            ""fnRender"": function(data) {
                                var temp = $(""<div/>"");
                                var img = $(""<img />"", { src: imagePaths[data.aData[4]]}).css('margin','auto').addClass(""icon2"");
                                img.appendTo(temp);
                                return temp.html().replace(/""/g, '\'');
                            },""aTargets"": [stepIndexes.Icon]
                        },
                        {
                            ""fnRender"": function() {
                                var temp = $(""<div/>"");
                                var container = $(""<div/>"");
                                container.css(""width"",""35px"");
                                var link = $(""<a/>"", { href: '#'}).addClass(""up"");
                                var img = $(""<img />"", { src: '" + prefix + @"img/ContextMenu/arrow_up.png'}).addClass(""left icon2"");
                                img.appendTo(link);
                                link.appendTo(container);
                                link = $(""<a/>"", { href: '#'}).addClass(""down"");
                                img = $(""<img />"", { src: '" + prefix + @"img/ContextMenu/arrow_down.png'}).addClass(""left icon2"");
                                img.appendTo(link);
                                link.appendTo(container);
                                container.appendTo(temp);
                                return temp.html();
                            },""aTargets"": [stepIndexes.Navigation]},
                        {""fnRender"": function() {
                            var temp = $(""<div/>"");
                            var link = $(""<a/>"", { href: '#'}).addClass(""editStep"");
                            var img = $(""<img />"", { src: '" + prefix + @"images/edit.png'}).addClass(""left icon2"");
                            img.appendTo(link);
                            link.appendTo(temp);
                            return temp.html();
                        },""aTargets"": [stepIndexes.Edit]},
                        {
                            ""fnRender"": function() {
                                var temp = $(""<div/>"");
                                var link = $(""<a/>"", { href: '#', rel: 'delStep'}).addClass(""table-action-deletelink"");
                                var img = $(""<img />"", { src: '" + prefix + @"images/delete16.png'}).addClass(""left icon2"");
                                img.appendTo(link);
                                link.appendTo(temp);
                                return temp.html();
                            },""aTargets"": [stepIndexes.Delete]}
                    ]
                }, '', function (data, action) {
                    if(action == ""insert"" || action == ""delete"") {
                        $(""#packageDetails"").load(""" + prefix + @"deployment/DeploymentActions.aspx?action=getSteps&id="" + " + id + @");
                        $(this).attr('href', '" + prefix + @"deployment/DeploymentActions.aspx?action=editStep&id=' + " + id + @" + '&stepId=' + data[""stepID""]);
                    }
                }," + preSubmitCheck + @")[""stepTbl""];

            var title = """ + HttpUtility.JavaScriptStringEncode(CurrentPackage["PackageName"].ToString()) + @""";
            $(""#packageTitle"").text(title);
            $("".spinner"").numeric();
            $("".spinner"").spinner();
            if(" + Encode(CurrentPackage["ShutdownOption"]) + @" == 0) {
                $("".shutdownSpinner"").spinner(""disable"");
            }
            var tooltip = """ + TimeoutWarning + @""";
            $("".infoIcon"").attr(""title"",tooltip);
            $("".infoIcon"").tooltip();

            if(""" + Encode(CurrentPackage["Enabled"]) + @""" != ""True"") {
                $(""#executeNow"").addClass(""disabledBtn"");
                $(""#executeNow"").attr(""disabled"",true);
            }

            $(""input.shutdownOption:checkbox"").on('click',
                function () {
                    radioCheckbox($(this));
            });

            $(document).on('click', '.executeNow', function(event) {
                event.preventDefault();
                if(!$(this).is("".disabledBtn"")) {
                    if (""" + LS.CF.DeploymentActions.IsShareFilledIn() + @""".toLowerCase() == ""true"") {
                        StandardDialog(""" + prefix + @"deployment/ScheduleActions.aspx?action=addConfig&source=package&packageID=" + id + @"&runMod="" + $(""[name='RunMode']:checked"").val(), ""Deploy"", function(data) {
                            " + saveErrorHandling + @" else {
                                return true;
                            }
                        }, undefined, undefined, ""Are you sure you want to deploy this package?"");
                    } else {
                        CustomAlert(""Provide an account with read-execute rights only on the shared folder.<br/>Using an administrator account is a severe security risk!<br/>This password will be accessible to all users. Click <a href='" + prefix + @"deployment/packageshares.aspx'>here</a> to enter the details."", ""Warning"", ""warning"");
                    }
                }
            });

            $("".spinner"").bind(""keydown"", function (event) {
                event.preventDefault();
            });

            $("".editStep"").on(""click"", function (event) {
                event.preventDefault();
                var stepId = $(this).parents().eq(1).children().eq(stepIndexes.ID).text();
                StandardDialog(""" + prefix + @"deployment/DeploymentActions.aspx?action=editStep&id=""+" + id + @"+""&stepId=""+ stepId ,""Edit Step"", function (data) {
                            " + saveErrorHandling + @"
                    $(""#packageDetails"").load(""" + prefix + @"deployment/DeploymentActions.aspx?action=getSteps&id="" + " + id + @");
                    return true;
                },undefined,undefined,undefined, " + preSubmitCheck + @");
            });

            $("".down, .up"").on(""click"", function (event) {
                event.preventDefault();
                swapRow($(event.target));
            });

            $(""#packageTbl tr"").on(""click"", function() {
                window.clearTimeout(timeOut);
            });

            $(""#packageDescription"").on(""keyup"", function() {
                window.clearTimeout(timeOut);
                timeOut = window.setTimeout(function() {
                    var value = $(""#packageDescription"").val();
                    $.post(""" + prefix + @"deployment/DeploymentActions.aspx?action=editPackageDescription&id=""+" + id + @", { value: value });
                }, 500);
            });


            $(""#packageNameTxt"").on(""keyup"", function() {
                window.clearTimeout(timeOut);

                if($(this).val().indexOf('<') == -1 && $(this).val().indexOf('>') == -1) {
                timeOut = window.setTimeout(function() {
                    var value = $(""#packageNameTxt"").val();
                    $.post(""" + prefix + @"deployment/DeploymentActions.aspx?action=editPackageName&PackageID=""+" + id + @", { value: value });
                    $(""#packageTbl tr"").filter(function() {
                        if( $(this).find(""td[axis=packageID]"").html() == """ + id + @"""){
                            return true;
                        } else {
                            return false;
                        }
                    }).find(""td[axis=packageName]"").text(htmlEncode(value));
                }, 500);
                }else{
                    CustomAlert(""'<' and '>' are not allowed."",""error"",""error"");
                }

            });

            $("".shutdownSpinner"").on(""spin"", function() {
                window.clearTimeout(timeOut);
                timeOut = window.setTimeout(function() {
                    var secs = $(""#editSecSpn"").val();
                    var mins = $(""#editMinSpn"").val();
                    var hours = $(""#editHourSpn"").val();
                    if($.isNumeric(secs) && $.isNumeric(mins) && $.isNumeric(hours)) {
                        $.post('" + prefix + @"deployment/DeploymentActions.aspx?action=editShutdownTime&id=" + id + @"', { secs: secs, mins: mins, hours: hours });
                    }
                }, 500);
            });

            $("".timeoutSpinner"").on(""spin"", function() {
                window.clearTimeout(timeOut);
                timeOut = window.setTimeout(function() {
                    var mins = $(""#timeoutMinSpn"").val();
                    var hours = $(""#timeoutHourSpn"").val();
                    if($.isNumeric(mins) && $.isNumeric(hours)) {
                        $.post('" + prefix + @"deployment/DeploymentActions.aspx?action=editTimeout&id=" + id + @"', { mins: mins, hours: hours });
                    }
                }, 500);
            });


            $(""#enabledCheck"").on(""change"", function() {
                var enabled;
                var row = $(""#packageTbl tr#"" + " + id + @");
                var img = row.children().eq(0).find(""img"");
                var checkbox = row.find(""input[type='checkbox']"");
                if($(this).is("":checked"") ) {
                    enabled = 1;
                    checkbox.prop(""checked"", true);
                    row.removeClass(""disabledRow"");
                    $(""#executeNow"").removeClass(""disabledBtn"");
                    $(""#executeNow"").attr(""disabled"",false);
                    img.attr(""src"", """ + prefix + @"images/package.png"");
                }else {
                    checkbox.prop(""checked"", false);
                    row.addClass(""disabledRow"");
                    $(""#executeNow"").addClass(""disabledBtn"");
                    $(""#executeNow"").attr(""disabled"",true);
                    enabled = 2;
                    img.attr(""src"", """ + prefix + @"images/package_disabled.png"");
                }
                $.post('" + prefix + @"deployment/DeploymentActions.aspx?action=editEnabled&packageID=" + id + @"', { enabled: enabled});
            });

            $(""#rescanChk"").on(""change"", function() {
                $.post('" + prefix + @"deployment/DeploymentActions.aspx?action=editRescan&id=" + id + @"', { value: $(this).is("":checked"") });
            });


            $("".shutdownOption"").on(""change"", function() {
                if ($(this).is("":checked"")) {
                    $("".shutdownSpinner"").spinner(""enable"");
                    $.post('" + prefix + @"deployment/DeploymentActions.aspx?action=editShutdownOption&id=" + id + @"', { value: $(this).val() });
                } else {
                    $("".shutdownSpinner"").spinner(""disable"");
                    $.post('" + prefix + @"deployment/DeploymentActions.aspx?action=editShutdownOption&id=" + id + @"', { value: 0 });
                }
            });

            $(""[name='RunMode']"").on(""change"", function() {
                $.post('" + prefix + @"deployment/DeploymentActions.aspx?action=editRunMode&id=" + id + @"', { value: $(this).val() });
            });
        });

    //Checkboxes which act like radiobuttons but can be unchecked
    function radioCheckbox(element) {
        var checked = element.is("":checked"");
        var group = ""input:checkbox[name='"" + $(element).attr(""name"") + ""']"";
        $(group).prop(""checked"", false);
        if (checked) {
            $(element).prop(""checked"", true);
        }
    }

    //For swapping the rownumbers
    function swapRow(link) {
        var current = link.parent();
        var currentRow = current.parents().eq(2);
        var currentID = currentRow.children().eq(stepIndexes.ID).text();
        var currentIndex = currentRow.index();
        var currentNr = currentRow.children().eq(stepIndexes.Nr).text();
        var swapRow;
        var swap = false;
        var dummyIndex = $(""#stepTbl tbody tr.dummy"").index();
        if (current.is("".up"")) {
            if (currentIndex - 1 >= 0) {
                if(currentIndex - 1 != dummyIndex) {
                    swapRow = $(""#stepTbl tbody tr:nth-child(""+(currentIndex)+"")"");
                    swap = true;
                }else if(currentIndex - 2 >= 0){
                    swapRow = $(""#stepTbl tbody tr:nth-child(""+(currentIndex-1)+"")"");
                    swap = true;
                }
            }
        } else if (current.is("".down"")) {
            if (currentIndex + 1 != $('#stepTbl tr').length-1) {
                if(currentIndex + 1 != dummyIndex) {
                    swapRow = $(""#stepTbl tbody tr:nth-child("" + (currentIndex + 2) + "")"");
                    swap = true;
                }else if(currentIndex + 2 != $('#stepTbl tr').length-1){
                    swapRow = $(""#stepTbl tbody tr:nth-child(""+(currentIndex+3)+"")"");
                    swap = true;
                }
            }
        }
        if(swap){
            if(swapReady) {
                swapReady = false;
                var swapID = swapRow.children().eq(stepIndexes.ID).text();
                var swapNr = swapRow.children().eq(stepIndexes.Nr).text();

                $.post('" + prefix + @"deployment/DeploymentActions.aspx?action=changeStepNr',
                    { packageID: """ + id + @""", stepID: currentID, stepNr: currentNr,
                        swapID: swapID, swapNr: swapNr}, function() {
                            $(""#packageDetails"").load(""" + prefix + @"deployment/DeploymentActions.aspx?action=getSteps&id="" + " + id + @",
                                function() {
                                    currentRow = $(""#stepTbl #"" + currentRow.attr('id'));
                                    swapRow = $(""#stepTbl #"" + swapRow.attr('id'));
                                    HighlightObject(currentRow);
                                    HighlightObject(swapRow);
                                    swapReady = true;
                                });
                        });
            }
        }

    }

</script>
<div class=""rightContent"">
    <div class=""topBar"" ><span id=""packageTitle"" class=""bold"" style=""padding-left: 11px""></span></div>
    <div id=""rightContent"">
    <table class=""contentTbl addSteptbl noBorderSpacing"">
        <tr><td colspan=""4"">
                <a title=""Execute Now"" href=""#"" id=""executeNow"" class=""executeNow btn""><img src=""" + prefix + @"images/action.png"" style=""width: 13px;"">&nbsp;<span>Deploy Now</span></a>
                <a title=""Export Package"" href=""" + prefix + @"deployment/DeploymentActions.aspx?action=ExportPackage&PackageID=" + id + @""" class=""btn"" style=""margin-left: 5px""><img src=""" + prefix + @"images/export2.png"" style=""width: 14px;"">&nbsp;<span>Export</span></a>
            </td>
        </tr>
        <tr>
            <td colspan=""4""><div class=""lijntje""></div></td>
        </tr>
        <tr>
            <td colspan=""4""></td>
        </tr>
        <tr>
            <td style=""padding-top: 0px""><label class=""bold"">Package Name</label></td>
        </tr>
        <tr>
            <td colspan=""4""><input type=""text"" id=""packageNameTxt"" class=""stylish"" value=""" + HttpUtility.HtmlAttributeEncode(CurrentPackage["PackageName"].ToString()) + @""" spellcheck=""false""/></td>
        </tr>
        <tr>
            <td><label class=""bold"">Package Description</label></td>
        </tr>
        <tr>
            <td colspan=""4""><textarea id=""packageDescription"" class=""stylish"" spellcheck=""false"">" + HttpUtility.HtmlEncode(CurrentPackage["Description"].ToString()) + @"</textarea></td>
        </tr>
        <tr>
            <td><label class=""bold"">Package Steps</label></td>
        </tr>
        <tr>
            <td colspan=""4"">
                <div style=""padding: 10px; box-shadow: 1px 1px 2px rgb(175, 175, 175); border-radius:3px; border: 1px solid rgb(170, 170, 170); margin: 5px 0;"">
                    <a rel=""stepTbl"" class=""AddForm btn"" title=""Add Step"" href=""" + prefix + @"deployment/DeploymentActions.aspx?action=addStep&id=" + id + @""">
                    <img width=""10"" height=""10"" style=""padding-top: 2px"" src=""" + prefix + @"images/plus.png"">&nbsp;Add Step
                    </a>
                    <table id=""stepTbl"" class=""configtable editabletable selectable verySmallTopMargin"" style=""float: none"">
                        <thead>
                            <tr class=""tableHeader"">
                                <th style=""width: 17px"">
                                </th>
                                <th style=""width: 21px"">
                                    Nr
                                </th>
                                <th class=""dummy"">
                                </th>
                                <th style=""width: 200px"">
                                    Name
                                </th>
                                <th style=""width: 50px"">
                                    Type
                                </th>
                                <th style=""width: 82px"">
                                    Success Action
                                </th>
                                <th style=""width: 58px"">
                                    Fail Action
                                </th>
                                <th style=""width: 40px"">
                                </th>
                                <th style=""width: 17px"">
                                </th>
                                <th style=""width: 17px"">
                                </th>
                            </tr>
                        </thead>
                        <tbody>");
            // One row per step in the order of steps. The row id and the hidden stepID cell both
            // hold PackageStepID, which the edit link and swapRow read; the Nr cell holds StepNr.
            foreach (DataRow step in steps.Rows) {
                w.Write(@"
                            <tr id=""" + Encode(step["PackageStepID"]) + @""">
                                <td>
                                </td>
                                <td axis=""nr"" class=""lock"">" + Encode(step["StepNr"]) + @"</td>
                                <td axis=""stepID"" class=""dummy"">" + Encode(step["PackageStepID"]) + @"</td><td axis=""name"">" + Encode(step["StepName"]) + @"</td>
                                <td axis=""type"" class=""leftColumn lock"">" + Encode(step["StepType"]) + "</td>");
                // The axis names "succes" and "fail" match the dummy template row below.
                WriteStepActionCell(w, step, "OnSuccess", "succes");
                WriteStepActionCell(w, step, "OnFailure", "fail");
                w.Write(@"
                                <td>
                                </td>
                                <td>
                                </td>
                                <td>
                                </td>
                            </tr>");
            }
            // The dummy template row is always written last; swapRow treats its index as a row to
            // skip.
            w.Write(@"
                            <tr class=""dummy"">
                                <td>
                                </td>
                                <td axis=""nr"" class=""lock"">
                                </td>
                                <td axis=""stepID"" class=""dummy"">
                                </td>
                                <td axis=""name"">
                                </td>
                                <td axis=""type"" class=""leftColumn lock"">
                                </td>
                                <td axis=""succes"" class=""lock greenText"">
                                </td>
                                <td axis=""fail"" class=""lock redText"">
                                </td>
                                <td>
                                </td>
                                <td>
                                </td>
                                <td>
                                </td>
                            </tr>
                        </tbody>
                    </table>
                </div>
            </td>
        </tr>
        <tr>
            <td><label class=""bold"">Options</label></td>
        </tr>
        <tr>
            <td style=""white-space: normal;""><span>Maximum Duration Per Asset</span></td>
            <td colspan=""3"">");
            // Timeout is in seconds and is split into whole hours and leftover minutes; any
            // seconds part is dropped. Example: 5430 gives hours floor(5430/3600) = 1 and minutes
            // floor(1830/60) = 30.
            int timeout = int.Parse(CurrentPackage["Timeout"].ToString());
            double timeoutMinutes = Math.Floor(timeout % 3600d / 60d);
            double timeoutHours = Math.Floor(timeout / 3600d);
            // Both timeout spinners post editTimeout with minutes and hours after the 500 ms wait,
            // and only when both values are numeric.
            w.Write(@"
                <span>
                    <input class=""spinner timeoutSpinner"" id=""timeoutMinSpn"" name=""timeOutMins"" min=""0"" max=""59"" value=""" + Encode(timeoutMinutes) + @"""/>
                    <span>Minutes</span>
                </span>
                <span class=""smallLeftMargin"">
                    <input class=""spinner timeoutSpinner"" id=""timeoutHourSpn"" name=""timeOutHours"" min=""0"" max=""47"" value=""" + Encode(timeoutHours) + @"""/>
                    <span>Hours</span>
                </span>
                <img class=""infoIcon"" src=""" + prefix + @"images/warning.gif"" title=""WARNING: Don't configure lower than expected execution time or the deployment will be interrupted! 
                 The execution of the package will end when this time has passed to make sure no unnecessary processes keep running.""/>
            </td>
        </tr>
        <tr>
            <td>Final Action</td>
            <td colspan=""3"">");
            // ShutdownTime is also in seconds but keeps all three parts. Example: 3725 gives
            // seconds 3725 % 3600 % 60 = 5, minutes floor(125/60) = 2 and hours floor(3725/3600) =
            // 1. ShutdownOption 1 ticks Shutdown and 2 ticks Reboot; the script disables the delay
            // spinners when it is 0.
            int shutdownTime = int.Parse(CurrentPackage["ShutdownTime"].ToString());
            double shutdownSeconds = shutdownTime % 3600d % 60d;
            double shutdownMinutes = Math.Floor(shutdownTime % 3600d / 60d);
            double shutdownHours = Math.Floor(shutdownTime / 3600d);
            int shutdownOption = int.Parse(CurrentPackage["ShutdownOption"].ToString());
            // The delay spinners carry no name and are read only by id in the script, which posts
            // editShutdownTime with all three parts.
            w.Write(@"
                    <div id=""shutdownOptions"">
                        <input id=""shutdownChk"" class=""shutdownOption"" type=""checkbox"" name=""shutdownOption"" value=""1"" style=""vertical-align: middle;"" ");
            WriteWhen(shutdownOption == 1, "checked");
            w.Write(@"/> <label for=""shutdownChk"" style=""vertical-align: middle;"">Shutdown</label>
                        <input id=""rebootChk"" class=""shutdownOption"" type=""checkbox"" name=""shutdownOption"" value=""2"" style=""vertical-align: middle;"" ");
            WriteWhen(shutdownOption == 2, "checked");
            w.Write(@"/> <label for=""rebootChk"" style=""vertical-align: middle;"">Reboot</label>
                        <span class=""verySmallLeftMargin"" style=""vertical-align: middle;"">
                            <span class=""bold italic"">After</span>
                        </span>
                        <span class=""verySmallLeftMargin"" style=""vertical-align: middle;"">
                            <input id=""editSecSpn"" class=""spinner shutdownSpinner"" min=""0"" value=""" + Encode(shutdownSeconds) + @""" style=""height: 15px;""/>
                            <span class=""italic"">Secs</span>
                        </span>
                        <span class=""verySmallLeftMargin"" style=""vertical-align: middle;"">
                            <input id=""editMinSpn"" class=""spinner shutdownSpinner"" min=""0"" value=""" + Encode(shutdownMinutes) + @""" style=""height: 15px;""/>
                            <span class=""italic"">Mins</span>
                        </span>
                        <span class=""verySmallLeftMargin"" style=""vertical-align: middle;"">
                            <input id=""editHourSpn"" class=""spinner shutdownSpinner"" min=""0"" value=""" + Encode(shutdownHours) + @""" style=""height: 15px;""/>
                            <span class=""italic"">Hours</span>
                        </span>
                    </div>
               </td>
        </tr>
        <tr>
            <td><label for=""rescanChk"">Rescan Assets</label></td>
            <td><input id=""rescanChk"" type=""checkbox"" ");
            // Rescan and Enabled are cast to bool, so both columns must be non-null booleans.
            WriteWhen((bool)CurrentPackage["Rescan"], "checked");
            w.Write(@"/></td>
        </tr>
        <tr>
            <td><label for=""enabledCheck"">Enabled</label></td>
            <td><input type=""checkbox"" id=""enabledCheck"" value=""true"" ");
            WriteWhen((bool)CurrentPackage["Enabled"], "checked");
            // RunMode as text selects one of the radios for -1, 1, 2 or 3; any other value leaves
            // all four unchecked. All four share the name RunMode, and a change posts editRunMode
            // at once.
            string runMode = CurrentPackage["RunMode"].ToString();
            w.Write(@"/></td>
        </tr>
        <tr>
            <td><label for=""systemRbtn"">Run Mode</label></td>
            <td><span style=""font-weight:bold"">User Defined</span></td>
            <td>
                <input type=""radio"" name=""RunMode"" id=""chooseRbtn"" value=""-1"" style=""margin-left: 0px"" " + Checked(runMode == "-1") + @"/>
                <label for=""chooseRbtn"">Select On Deployment</label>
            </td>
        </tr>
        <tr>
            <td></td>
            <td><span style=""font-weight:bold"">Predefined</span></td>
            <td colspan=""4"">
                <input type=""radio"" name=""RunMode"" id=""systemRbtn"" value=""1"" style=""margin-left: 0px"" " + Checked(runMode == "1") + @"/>
                <label for=""systemRbtn"">System Account</label>
            </td>
        </tr>
        <tr>
            <td></td>
            <td></td>
            <td>
                <input type=""radio"" name=""RunMode"" id=""credentialsRbtn"" value=""2"" style=""margin-left: 0px"" " + Checked(runMode == "2") + @"/>
                <label for=""credentialsRbtn"">Scanning Credentials</label>
            </td>
        </tr>
        <tr>
            <td></td>
            <td></td>
            <td>
                <input type=""radio"" name=""RunMode"" id=""loggedOnRbtn"" value=""3"" style=""margin-left: 0px"" " + Checked(runMode == "3") + @"/>
                <label for=""loggedOnRbtn"">Currently Logged On</label>

            </td>
        </tr>
        <tr><td style=""padding-bottom: 10px""><label class=""bold"">Info</label></td></tr>
        <tr>
            <td style=""padding: 0px 20px 10px 0px""><span>Created By</span></td>
            <td style=""border-right: 1px solid #999999; padding: 0px 20px 0px 0px; vertical-align: top""><span class=""italic"">" + HttpUtility.HtmlEncode(CurrentPackage["Createdby"].ToString()) + @"</span></td>
            <td style=""padding: 0px 20px 0px 0px; vertical-align: top""><span style=""margin-left:20px;"">Last Changed By</span></td>
            <td style=""padding: 0px 20px 0px 0px; vertical-align: top""><span class=""italic"">");
            // An empty ChangedBy, including DBNull whose text is empty, shows "Not Changed".
            if (CurrentPackage["ChangedBy"].ToString() != "") {
                Response.Write(HttpUtility.HtmlEncode(CurrentPackage["ChangedBy"]));
            } else {
                Response.Write("Not Changed");
            }
            // Dates use the current user's DateTimeFormat; Created is cast to DateTime and so must
            // be set.
            string dateFormat = LS.User.Current().DateTimeFormat;
            w.Write(@"</span></td>
        </tr>
        <tr>
            <td style=""vertical-align: middle; padding-right: 20px !important""><span >Creation Date</span></td>
            <td style=""border-right: 1px solid #999999; padding-right: 20px; vertical-align: middle""><span class=""italic"">" + HttpUtility.HtmlEncode(((DateTime)CurrentPackage["Created"]).ToString(dateFormat)) + @"</span></td>
            <td><span style=""margin-left:20px; padding-right: 20px !important"">Change Date</span></td>
            <td><span class=""italic"">");
            // Lastchanged follows the same empty-text rule as ChangedBy before it is cast to
            // DateTime.
            if (CurrentPackage["Lastchanged"].ToString() != "") {
                Response.Write(((DateTime)CurrentPackage["Lastchanged"]).ToString(LS.User.Current().DateTimeFormat));
            } else {
                Response.Write("Not Changed");
            }
            w.Write(@"</span></td>
        </tr>
    </table>
    </div>
</div>

");
        }

        /// <summary>
        /// Writes the import dialog. The form posts the XML file as multipart data with
        /// action=importPackage into a hidden iframe, so the page does not navigate; when the
        /// iframe loads, uploadDone parses its body as JSON, adds the returned rows to packageTbl
        /// and closes the dialog on success, or shows Emsg and leaves it open on error. The markup
        /// from GetCsrfHtml sits inside the form so it is posted with the file.
        /// </summary>
        private void RenderImportDialog(HtmlTextWriter w) {
            w.Write(@"
    <script type=""text/javascript"">
        $(document).ready(function () {
            document.getElementById('importForm').onsubmit = function () {
                document.getElementById('importForm').target = 'upload_target'; //'upload_target' is the name of the iframe
                $(""#upload_target"").load(function () { uploadDone(); });
            };
        });

        function uploadDone() {
            var ret = frames['upload_target'].document.getElementsByTagName(""body"")[0].innerHTML;
            if(ret != """"){
                var r = $.parseJSON(ret); //Parse JSON
                var success = true;
                if (!r.Error) {
                    AddtoTable(window.tables[""packageTbl""], r);
                    CustomAlert(""The package was successfully imported."", ""Import"", ""info"");
                } else {
                    success = false;
                    CustomAlert(""The package could not be imported. </br> "" + r.Emsg, ""Import"", ""error"");
                }
                if (success) {
                    $(""#DialogLoader"").dialog('destroy');
                    $(""#DialogLoader"").remove();
                }
            }
        }
    </script>
    <form id=""importForm"" method=""post"" action=""" + LS.General.PathPrefix() + @"deployment/DeploymentActions.aspx?action=importPackage"" enctype=""multipart/form-data"" target=""upload_target"">
       <div>
           <table>
               <tr>
                   <td style=""padding-right:10px;""><label>Import File (XML) </label></td>
                   <td><input type=""file"" style=""width: 300px; padding: 1px"" class=""stylish"" name=""XML"" size=""50""/></td>
               </tr>
               <iframe id=""upload_target"" name=""upload_target"" style=""width:0;height:0;border:0px solid #fff;""></iframe>
           </table>
       </div>
        " + LS.General.GetCsrfHtml() + @"
   </form>
");
        }
    }
}
#pragma warning restore 1591
