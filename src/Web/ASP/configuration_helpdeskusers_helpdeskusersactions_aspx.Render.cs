/*
 * Renders the markup for one action of the helpdesk users page, chosen by the "action" request
 * value, into the page's HtmlTextWriter. The single render method walks an if/else chain, so at
 * most one action's output is written per request, and nothing is written when no action matches
 * or the value is absent. Most branches write an inline style and jQuery script block and then
 * render one child of the parameter container at a fixed index. Those indexes (0 to 13) must stay
 * in step with the order of the container's child controls. The scripts keep their state in hidden
 * inputs that the rendered forms post back: comma-separated team, leader and type ids, or
 * '|||'-joined group values.
 */
using System.Data;
using System.Web.UI;
using System.Web;

namespace ASP
{
public partial class configuration_helpdeskusers_helpdeskusersactions_aspx : global::configuration_HelpdeskUsers_HelpdeskUsersActions, System.Web.IHttpHandler
{
    
    /// <summary>
    /// Writes the output for the current action and returns. Request["action"] is compared with ==,
    /// so a missing value is null and matches no branch. Every branch except "oldwebroles" also
    /// requires !IsPostBack, so a postback with the same action writes nothing here. Each branch
    /// passes its child control to RenderControl on the same writer, which places the script block
    /// directly ahead of that control's markup in the response.
    /// </summary>
    private void __Render__control1(HtmlTextWriter __w, Control parameterContainer)
    {
        
        // Team-creation form: a colour picker for the team colour and a team-type checklist.
        if (Request["action"] == "addteam" && !IsPostBack)
        {
            // The colour picker hangs off the #colorSelect1 swatch, starting from the swatch's
            // current background colour. On show it moves the picker into the dialog's parent when
            // it is not already there and places it 65px below and 7px right of the swatch. The
            // z-index of 10000 keeps it above the dialog. Every change paints the swatch's
            // background and text the chosen colour, hiding any label, and writes '#' plus the hex
            // value into #color for posting. setids rebuilds #typeids from the data-tid of each
            // checked row in #ttype. For example, rows with tids 3 and 7 checked give "3,7", and
            // no checked rows give an empty string.
            __w.Write(@"
<script type=""text/javascript"">
    $(document).ready(function () {
        $('#colorSelect1').each(function () {
            var element = $(this);
            element.ColorPicker({
                color: rgb2hex(element.css('backgroundColor')),
                onShow: function (colpkr) {
                    $(colpkr).show();
                    if (!$(colpkr).parent().hasClass('.ui-dialog')) $(colpkr).appendTo($('#DialogLoader').parent());
                    $(colpkr).css({ 'top': parseInt($('#colorSelect1').position().top) + 65 + 'px', 'left': parseInt($('#colorSelect1').position().left) + 7 + 'px' });
                    return false;
                },
                onHide: function (colpkr) {
                    $(colpkr).fadeOut(500);
                    return false;
                },
                onChange: function (hsb, hex, rgb) {
                    element.css('backgroundColor', '#' + hex);
                    element.css('color', '#' + hex);
                    $('#color').val('#' + hex);
                }
            });
        });
    });

    $(document).off('change', '#ttype tr');
    $(document).on('change', '#ttype tr', function () {
        setids();
    });

    function setids() {
        var ids = '';
        $('#ttype tr').each(function () {
            if ($(this).find('input').prop('checked')) {
                if (ids != '') ids += ',';
                ids += $(this).find('input').data('tid');
            }
        });
        $('#typeids').val(ids);
    }
</script>

<style type=""text/css"">
    .colorpicker {
        z-index: 10000;
        position: absolute;
        left: 100px;
        top: 100px;
    }
</style>

");
            // Index 0 is the team form. It is rendered after the script so the handlers, which are
            // delegated to document, are already bound when its inputs appear.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write(@"    
");
        }else
        if (Request["action"] == "addclient" && !IsPostBack)
        {
            // Client-creation form. A click on #newuserpic is swallowed and the link's href
            // becomes the upload target before the upload dialog opens. The off() call before on()
            // keeps a single handler when the dialog content is loaded into the same document
            // again.
            __w.Write(@"
<script type=""text/javascript"">
    $(document).off('click', '#newuserpic');
    $(document).on('click', '#newuserpic', function (e) {
        e.preventDefault();
        initFileUpload($(""#newuserpic"").attr(""href""));
        openFileUploadDialog();
    });
</script>
");
            // Index 1 is the client form.
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write(@"    
");
        }else
        if (Request["action"] == "addadclients" && !IsPostBack)
        {
            // Directory client picker with paging, plus team and leader membership and copying
            // from an existing agent. A "Loading ..." overlay is appended next to the dialog that
            // holds #selectuserfrm. That is DialogLoaderAppend{n} when the form sits inside it,
            // otherwise DialogLoader{n}, where n is window.numberOfAppendDialogs. Typing restarts
            // a 1000ms timer, so only a pause triggers showUsers. The busy flag and
            // disableAll/enableAll keep a second request from starting while one is pending.
            // showUsers sends the lower-cased search text, the page (1 when none is given), the
            // page size and the domain to action=showadusers on this same page.
            __w.Write(@"
<style type=""text/css"">
            
    #selectuserfrm a {
        color: #0084B4;
    }
            
</style>
   
<script type=""text/javascript"">

    var busy = false;

    $(document).ready(function () {

        if ($('#selectuserfrm').parent().attr('id') != 'DialogLoaderAppend' + window.numberOfAppendDialogs) $('#DialogLoader' + window.numberOfAppendDialogs).parent().append('<div id=""loadingHider""><span>Loading ...</span></div>');
        else $('#DialogLoaderAppend' + window.numberOfAppendDialogs).parent().append('<div id=""loadingHider""><span>Loading ...</span></div>');
        $(""#loadingHider"").hide();
        $('#usertxt').focus();
    });

    function disableAll() {
        $('#usertxt').attr('disabled', 'disabled');
        $('#userPageSelect').attr('disabled', 'disabled');
        $('button').attr('disabled', 'disabled');
        $('#displayUsersSelect').attr('disabled', 'disabled');
        $(""#loadingHider"").show();
    }

    function enableAll() {
        $(""#loadingHider"").hide();
        $('#displayUsersSelect').removeAttr('disabled');
        $('#usertxt').removeAttr('disabled');
        $('#userPageSelect').removeAttr('disabled');
        $('button').removeAttr('disabled');
        $('#usertxt').focus();
    }

    $(document).on('keyup', '#usertxt', function (e) {
        clearTimeout(window.timeout);
        window.timeout = setTimeout(function () { showUsers(); }, 1000);
    });

    $(document).on('click', '.changeuserpage', function (e) {
        e.preventDefault();
        showUsers($(this).attr('href'));
    });

    $(document).on('change', '#displayUsersSelect', function () {
        showUsers();
    });

    $(document).on('change', '#domselect', function () {
        showUsers();
    });

    function showUsers(page) {
        if (!busy && $(""#usertxt"").length != 0) {
            busy = true;
            disableAll();
            if (page === undefined) page = 1;
            $.get('" + LS.General.PathPrefix() + @"configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=showadusers&username=' + encodeURIComponent($(""#usertxt"").val().toLowerCase()) + '&page=' + page + '&display=' + encodeURIComponent($('#displayUsersSelect').val()) + '&dom=' + encodeURIComponent($('#domselect').val()), function (data) {
                $('#userSelect').html('');
                $('#userPageSelect').html('');
                var dat = JSON.parse(data);
                var amount = dat.ReturnValues.Amount;
                var displayNumber = dat.ReturnValues.DisplayNumber;
                var values = dat.ReturnValues.Values;
                var pageCount = dat.ReturnValues.PageCount;

                $.each(values, function (index) {
                    var selected = index == 0 ? ""selected"" : """";
                    $('#userSelect').append('<option class=""popup"" value=""' + this[1] + '|||' + this[2] + '""' + selected + ' title=""' + this[4] + ' (' + this[2] + '\\' + this[1] + ')' + '"">' + this[4] + ' (' + this[2] + '\\' + this[1] + ')' + '</option>');
                });

                $('#totalusers').html('(' + ((parseInt(page) - 1) * displayNumber + 1) + '-' + ((parseInt(page)-1) * displayNumber + values.length) + '/' + amount + ')');
                $('#userPages').html((parseInt(page) == 1 ? 'previous' : ('<a class=""changeuserpage"" href=""' + (parseInt(page) - 1) + '"">previous</a>')) + ' - <b>' + parseInt(page) + '/' + pageCount + '</b> - ' + (parseInt(page) < pageCount ? ('<a class=""changeuserpage"" href="" ' + (parseInt(page) + 1) + '"">next page</a>') : 'next page'));

                enableAll();
                busy = false;
            });
        }
    }

    $(document).on('click', '.team', function () {
        if ($(this).prop('checked')) {
            $(this).closest('tr').find('.leaderlbl').css('color', 'inherit');
            $(this).closest('tr').find('.leader').removeAttr('disabled');
        }
        else {
            $(this).closest('tr').find('.leaderlbl').css('color', '#aaa');
            $(this).closest('tr').find('.leader').attr('disabled', 'disabled');
            $(this).closest('tr').find('.leader').attr('checked', false);
            leaderselect();
        }
        teamselect();
    });

    $(document).on('click', '.leader', function () {
        leaderselect();
    });

    function teamselect() {
        var ids = '';
        $('.team:checked').each(function () {
            if (ids != '') ids += ',';
            ids += $(this).val();
        });
        $('#teams').val(ids);
    }

    function leaderselect() {
        var ids = '';
        $('.leader:checked').each(function () {
            if (ids != '') ids += ',';
            ids += $(this).val();
        });
        $('#leaders').val(ids);
    }

    $(document).off('click', '#selectagentconfig');
    $(document).on('click', '#selectagentconfig', function (e) {
        e.preventDefault();
        StandardAppendDialog('" + LS.General.PathPrefix() + @"configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=copyfromagent&senddata=1', 'Select agent configuration', function (data) {
            data = JSON.parse(data);
            if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');
            else {
                $('#selectuserfrm .leader').attr('disabled', 'disabled');
                $('#selectuserfrm .leader').parent().css('color', 'grey');
                $('#selectuserfrm input[type=""checkbox""]').prop('checked', false);
                $('#selectpermission').val(data.AddedRows[0][1]);
                $('#active').prop('checked', data.AddedRows[0][0] == '1' ? true : false);
                for (var i = 1; i < data.AddedRows.length; i++) {
                    $('#team' + data.AddedRows[i][0]).prop('checked', true);
                    if (data.AddedRows[i][1] == '2') {
                        $('#teamleader' + data.AddedRows[i][0]).prop('checked', true);
                        $('#teamleader' + data.AddedRows[i][0]).prop('disabled', false);
                        $('#teamleader' + data.AddedRows[i][0]).parent().css('color', 'inherit');
                    }
                }

                teamselect();
                leaderselect();
            }
        });
    });

    $(document).off('click', '#selectallteams');
    $(document).on('click', '#selectallteams', function (e) {
        e.preventDefault();
        if ($(this).attr('data-all') == '0') {
            $('#agentteamstbl .team:not(:checked)').trigger('click');
            $(this).attr('data-all', '1');
            $(this).html('Deselect all teams');
        }
        else {
            $('#agentteamstbl .team:checked').trigger('click');
            $(this).attr('data-all', '0');
            $(this).html('Select all teams');
        }
    });
    $(document).off('click', '#selectallleaders');
    $(document).on('click', '#selectallleaders', function(e) {
        e.preventDefault();
        if ($(this).attr('data-all') == '0') {
            $('#agentteamstbl .team:not(:checked)').trigger('click');
            $('#agentteamstbl .leader').prop('checked', true);
            leaderselect();
            $(this).attr('data-all', '1');
            $(this).html('Deselect all leaders');
        }
        else {
            $('#agentteamstbl .leader').prop('checked', false);
            leaderselect();
            $(this).attr('data-all', '0');
            $(this).html('Select all leaders');
        }
    });
</script>

    ");
            // Index 2 is the directory client form.
            parameterContainer.Controls[2].RenderControl(__w);
            __w.Write("\r\n    \r\n");
        }else
        if (!IsPostBack && (Request["action"] == "changeteams" || Request["action"] == "selectteams"))
        {
            // Team and leader editing for an agent, opened as "changeteams" or "selectteams". The
            // dialog is sized by its content. On load the hidden #teams and #leaders are filled
            // from the boxes already checked by the server. The role dropdown is turned into a
            // selectpicker except on IE7. Here "Deselect all teams" also clicks every checked
            // leader and resets the leader link's label. "Select all leaders" first checks every
            // team, because a leader box is disabled while its team is unchecked, and then
            // relabels both links.
            __w.Write(@"
<style type=""text/css"">
    #DialogLoader
    {
        height: auto !important;
        max-height: none !important;
        max-width: none !important;
        overflow-y: auto;
    }
</style>
<script type=""text/javascript"">
    $(document).ready(function () {
        teamselect();
        leaderselect();

        if (!($.browser.msie && parseInt($.browser.version, 10) === 7)) {
            $('#agentrole').selectpicker({
                showIcon: true,
                width: '250px'
            });
        }
    });

    $(document).off('click', '.team');
    $(document).on('click', '.team', function () {
        if ($(this).prop('checked')) {
            $(this).closest('tr').find('.leaderlbl').css('color', 'inherit');
            $(this).closest('tr').find('.leader').removeAttr('disabled');
        }
        else {
            $(this).closest('tr').find('.leaderlbl').css('color', '#aaa');
            $(this).closest('tr').find('.leader').attr('disabled', 'disabled');
            $(this).closest('tr').find('.leader').attr('checked', false);
            leaderselect();
        }
        teamselect();
    });

    $(document).off('click', '.leader');
    $(document).on('click', '.leader', function () {
        leaderselect();
    });

    function teamselect() {
        var ids = '';
        $('.team:checked').each(function () {
            if (ids != '') ids += ',';
            ids += $(this).val();
        });
        $('#teams').val(ids);
    }

    function leaderselect() {
        var ids = '';
        $('.leader:checked').each(function () {
            if (ids != '') ids += ',';
            ids += $(this).val();
        });
        $('#leaders').val(ids);
    }

    $(document).off('click', '#selectallteams');
    $(document).on('click', '#selectallteams', function (e) {
        e.preventDefault();
        if ($(this).attr('data-all') == '0') {
            $('#agentteamstbl .team:not(:checked)').trigger('click');
            $(this).attr('data-all', '1');
            $(this).html('<img src=""" + LS.General.PathPrefix() + @"images/red_cross.png"" width=""16"" height=""16""/>&nbsp; Deselect all teams');
        }
        else {
            $('#agentteamstbl .team:checked').trigger('click');
            $('#agentteamstbl .leader:checked').trigger('click');
            $(this).attr('data-all', '0');
            $(this).html('<img src=""" + LS.General.PathPrefix() + @"images/tick.png"" />&nbsp; Select all teams');
            $('#selectallleader').html('<img src=""" + LS.General.PathPrefix() + @"images/tick.png"" width=""16"" height=""16""/>&nbsp; Select all leaders');
        }
    });

    $(document).off('click', '#selectallleader');
    $(document).on('click', '#selectallleader', function (e) {
        e.preventDefault();
        if ($(this).attr('data-all') == '0') {
            $('#agentteamstbl .team:not(:checked)').trigger('click');
            $('#agentteamstbl .leader:not(:checked)').trigger('click');
            $(this).attr('data-all', '1');
            $('#selectallteams').html('<img src=""" + LS.General.PathPrefix() + @"images/red_cross.png"" width=""16"" height=""16""/>&nbsp; Deselect all teams');
            $(this).html('<img src=""" + LS.General.PathPrefix() + @"images/red_cross.png"" width=""16"" height=""16""/>&nbsp; Deselect all leaders');
        }
        else {
            $('#agentteamstbl .leader:checked').trigger('click');
            $(this).attr('data-all', '0');
            $(this).html('<img src=""" + LS.General.PathPrefix() + @"images/tick.png"" width=""16"" height=""16""/>&nbsp; Select all leaders');
        }
    });
</script>

    ");
            // Index 3 is the team selection form.
            parameterContainer.Controls[3].RenderControl(__w);
            __w.Write("\r\n");
        }else
        if (!IsPostBack && Request["action"] == "addpermission")
        {
            // Permission-adding form. One change handler is bound per fixed permission id, built
            // as #permission_ plus the number written between the string pieces. Checking a parent
            // box enables and checks every input in the table under its grandparent. Unchecking
            // disables and clears them, so no sub-permission can stay set without its parent.
            __w.Write("\r\n    <style type=\"text/css\">\r\n        #frmaddpermission * {\r\n            white-space: nowrap;\r\n        }\r\n    </style>\r\n\r\n    <script type=\"text/javascript\">\r\n        $(document).on('change', '#permission_");
            // HtmlEncode of an integer constant writes just its digits, completing the element id
            // in the selector.
            __w.Write(HttpUtility.HtmlEncode(((1))));
            __w.Write("', function () {\r\n            if ($(this).prop('checked')) {\r\n                $(this).parent().parent().find('table input').removeAttr('disabled');\r\n                $(this).parent().parent().find('table input').prop('checked', true);\r\n            }\r\n            else {\r\n                $(this).parent().parent().find('table input').prop('disabled', true);\r\n                $(this).parent().parent().find('table input').prop('checked', false);\r\n            }\r\n        });\r\n\r\n        $(document).on('change', '#permission_");
            __w.Write(HttpUtility.HtmlEncode(((5))));
            __w.Write("', function () {\r\n            if ($(this).prop('checked')) {\r\n                $(this).parent().parent().find('table input').removeAttr('disabled');\r\n                $(this).parent().parent().find('table input').prop('checked', true);\r\n            }\r\n            else {\r\n                $(this).parent().parent().find('table input').prop('disabled', true);\r\n                $(this).parent().parent().find('table input').prop('checked', false);\r\n            }\r\n        });\r\n\r\n        $(document).on('change', '#permission_");
            __w.Write(HttpUtility.HtmlEncode(((29))));
            __w.Write("', function () {\r\n            if ($(this).prop('checked')) {\r\n                $(this).parent().parent().find('table input').removeAttr('disabled');\r\n                $(this).parent().parent().find('table input').prop('checked', true);\r\n            }\r\n            else {\r\n                $(this).parent().parent().find('table input').prop('disabled', true);\r\n                $(this).parent().parent().find('table input').prop('checked', false);\r\n            }\r\n        });\r\n\r\n        $(document).on('change', '#permission_");
            __w.Write(HttpUtility.HtmlEncode(((44))));
            __w.Write("', function () {\r\n            if ($(this).prop('checked')) {\r\n                $(this).parent().parent().find('table input').removeAttr('disabled');\r\n                $(this).parent().parent().find('table input').prop('checked', true);\r\n            }\r\n            else {\r\n                $(this).parent().parent().find('table input').prop('disabled', true);\r\n                $(this).parent().parent().find('table input').prop('checked', false);\r\n            }\r\n        });\r\n\r\n        $(document).on('change', '#permission_");
            __w.Write(HttpUtility.HtmlEncode(((15))));
            __w.Write("', function () {\r\n            if ($(this).prop('checked')) {\r\n                $(this).parent().parent().find('table input').removeAttr('disabled');\r\n                $(this).parent().parent().find('table input').prop('checked', true);\r\n            }\r\n            else {\r\n                $(this).parent().parent().find('table input').prop('disabled', true);\r\n                $(this).parent().parent().find('table input').prop('checked', false);\r\n            }\r\n        });\r\n\r\n        $(document).on('change', '#permission_");
            __w.Write(HttpUtility.HtmlEncode(((53))));
            __w.Write("', function () {\r\n            if ($(this).prop('checked')) {\r\n                $(this).parent().parent().find('table input').removeAttr('disabled');\r\n                $(this).parent().parent().find('table input').prop('checked', true);\r\n            }\r\n            else {\r\n                $(this).parent().parent().find('table input').prop('disabled', true);\r\n                $(this).parent().parent().find('table input').prop('checked', false);\r\n            }\r\n        });\r\n    </script>\r\n    ");
            // Index 4 is the permission-adding form.
            parameterContainer.Controls[4].RenderControl(__w);
            __w.Write("\r\n");
        }else
        if (!IsPostBack && Request["action"] == "changepermission")
        {
            // Same parent and child permission rule and the same six ids as the adding form,
            // applied to the change form #frmchangepermission.
            __w.Write("\r\n    <style type=\"text/css\">\r\n        #frmchangepermission * {\r\n            white-space: nowrap;\r\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        $(document).on('change', '#permission_");
            __w.Write(HttpUtility.HtmlEncode(((1))));
            __w.Write("', function () {\r\n            if ($(this).prop('checked')) {\r\n                $(this).parent().parent().find('table input').removeAttr('disabled');\r\n                $(this).parent().parent().find('table input').prop('checked', true);\r\n            }\r\n            else {\r\n                $(this).parent().parent().find('table input').prop('disabled', true);\r\n                $(this).parent().parent().find('table input').prop('checked', false);\r\n            }\r\n        });\r\n\r\n        $(document).on('change', '#permission_");
            __w.Write(HttpUtility.HtmlEncode(((5))));
            __w.Write("', function () {\r\n            if ($(this).prop('checked')) {\r\n                $(this).parent().parent().find('table input').removeAttr('disabled');\r\n                $(this).parent().parent().find('table input').prop('checked', true);\r\n            }\r\n            else {\r\n                $(this).parent().parent().find('table input').prop('disabled', true);\r\n                $(this).parent().parent().find('table input').prop('checked', false);\r\n            }\r\n        });\r\n\r\n        $(document).on('change', '#permission_");
            __w.Write(HttpUtility.HtmlEncode(((29))));
            __w.Write("', function () {\r\n            if ($(this).prop('checked')) {\r\n                $(this).parent().parent().find('table input').removeAttr('disabled');\r\n                $(this).parent().parent().find('table input').prop('checked', true);\r\n            }\r\n            else {\r\n                $(this).parent().parent().find('table input').prop('disabled', true);\r\n                $(this).parent().parent().find('table input').prop('checked', false);\r\n            }\r\n        });\r\n\r\n        $(document).on('change', '#permission_");
            __w.Write(HttpUtility.HtmlEncode(((44))));
            __w.Write("', function () {\r\n            if ($(this).prop('checked')) {\r\n                $(this).parent().parent().find('table input').removeAttr('disabled');\r\n                $(this).parent().parent().find('table input').prop('checked', true);\r\n            }\r\n            else {\r\n                $(this).parent().parent().find('table input').prop('disabled', true);\r\n                $(this).parent().parent().find('table input').prop('checked', false);\r\n            }\r\n        });\r\n\r\n        $(document).on('change', '#permission_");
            __w.Write(HttpUtility.HtmlEncode(((15))));
            __w.Write("', function () {\r\n            if ($(this).prop('checked')) {\r\n                $(this).parent().parent().find('table input').removeAttr('disabled');\r\n                $(this).parent().parent().find('table input').prop('checked', true);\r\n            }\r\n            else {\r\n                $(this).parent().parent().find('table input').prop('disabled', true);\r\n                $(this).parent().parent().find('table input').prop('checked', false);\r\n            }\r\n        });\r\n\r\n        $(document).on('change', '#permission_");
            __w.Write(HttpUtility.HtmlEncode(((53))));
            __w.Write("', function () {\r\n            if ($(this).prop('checked')) {\r\n                $(this).parent().parent().find('table input').removeAttr('disabled');\r\n                $(this).parent().parent().find('table input').prop('checked', true);\r\n            }\r\n            else {\r\n                $(this).parent().parent().find('table input').prop('disabled', true);\r\n                $(this).parent().parent().find('table input').prop('checked', false);\r\n            }\r\n        });\r\n    </script>\r\n    ");
            // Index 5 is the permission change form.
            parameterContainer.Controls[5].RenderControl(__w);
            __w.Write("\r\n");
        }else
        if (!IsPostBack && Request["action"] == "alterteamstypes")
        {
            // Team type editing. setids runs on load so #typeids reflects the server-checked rows
            // of #ttypes before any change. It then runs again on every change inside a row,
            // joining the checked rows' data-tid values with commas.
            __w.Write(@"

<style type=""text/css"">
    .selectedteam
    {
        background-color: lightblue;   
    }
</style>

<script type=""text/javascript"">
    $(document).ready(function () {
        setids();
    });

    $(document).off('change', '#ttypes tr');
    $(document).on('change', '#ttypes tr', function () {
        setids();
    });

    function setids() {
        var ids = '';
        $('#ttypes tr').each(function () {
            if ($(this).find('input').prop('checked')) {
                if (ids != '') ids += ',';
                ids += $(this).find('input').data('tid');
            }
        });
        $('#typeids').val(ids);
    }
</script>

    ");
            // Index 6 is the team type form.
            parameterContainer.Controls[6].RenderControl(__w);
            __w.Write("    \r\n");
        }else
        if (!IsPostBack && Request["action"] == "copyfromagent")
        {
            // Agent chooser used by the copy dialog. The dialog's first button stays disabled
            // until an option of #agentselect is chosen. Typing restarts a 500ms timer. The search
            // then hides every option and shows those whose text contains the search text, matched
            // case-insensitively through the :Contains selector registered here; an empty search
            // shows all. Each filter pass also clears the selection and disables the button again,
            // so a hidden option cannot stay chosen.
            __w.Write("\r\n<style type=\"text/css\">\r\n      \r\n    #agentsearch {\r\n        float: left;        \r\n        max-height: 160px;        \r\n        width: 100%;\r\n        border-bottom: 1px solid #a5a5a5;\r\n        margin-bottom: 5px;\r\n    }\r\n    #agentsearchtxt \r\n    {\r\n        float: left;        \r\n        max-height: 160px;        \r\n        width: 98%;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n    });\r\n\r\n    $(document).on('keyup', '#agentsearchtxt', function () {\r\n        clearTimeout(window.timeout);\r\n        window.timeout = setTimeout(function () { refillAgentlist(); }, 500);\r\n    });\r\n\r\n    jQuery.expr[':'].Contains = function (a, i, m) {\r\n        return (a.textContent || a.innerText || \"\").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;\r\n    };\r\n\r\n    function refillAgentlist() {\r\n        var search = $('#agentsearchtxt').val();\r\n        if (search == '') $(\"#agentselect option\").show();\r\n        else {\r\n            $(\"#agentselect option\").hide();\r\n            $(\"#agentselect option:Contains('\" + search + \"')\").show();\r\n        }\r\n        $(\"#agentselect option\").removeAttr('selected');\r\n        $(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n    }\r\n\r\n    $(document).off('change', '#agentselect');\r\n    $(document).on('change', '#agentselect', function () {\r\n        $(\".ui-dialog-buttonset button:first-child\").removeClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset button:first-child\").removeAttr('disabled');\r\n    });\r\n</script>\r\n\r\n    ");
            // Index 7 is the agent list for copying.
            parameterContainer.Controls[7].RenderControl(__w);
            __w.Write("\r\n");
        }else
        if (!IsPostBack && Request["action"] == "transferfromagent")
        {
            // Agent chooser for transfers. It filters the same way as the copy chooser, but the
            // button is enabled by a click on the list rather than a change. The filter does not
            // clear the selection, it only disables the button again. The dialog's padding is
            // removed here.
            __w.Write(@"
<style type=""text/css"">
    #DialogLoader {
        padding: 0;
    }
    #agentsearch {
        float: left;        
        max-height: 160px;        
        width: 100%;
        border-bottom: 1px solid #a5a5a5;
        margin-bottom: 5px;
    }
    #agentsearchtxt 
    {
        float: left;        
        max-height: 160px;        
        width: 98%;
    }
</style>
<script type=""text/javascript"">
    $(document).ready(function () {
        $("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
        $("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
    });

    $(document).on('keyup', '#agentsearchtxt', function () {
        clearTimeout(window.timeout);
        window.timeout = setTimeout(function () { refillAgentlist(); }, 500);
    });

    jQuery.expr[':'].Contains = function (a, i, m) {
        return (a.textContent || a.innerText || """").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;
    };

    function refillAgentlist() {
        var search = $('#agentsearchtxt').val();
        if (search == '') $(""#agentselect option"").show();
        else {
            $(""#agentselect option"").hide();
            $(""#agentselect option:Contains('"" + search + ""')"").show();
        }
        $("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
        $("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
    }

    $(document).off('click', '#agentselect');
    $(document).on('click', '#agentselect', function () {
        $("".ui-dialog-buttonset button:first-child"").removeClass(""ui-state-disabled"");
        $("".ui-dialog-buttonset button:first-child"").prop(""disabled"", false);
    });
</script>

    ");
            // Index 8 is the agent list for transfers.
            parameterContainer.Controls[8].RenderControl(__w);
            __w.Write("\r\n");
        }else
        if (!IsPostBack && Request["action"] == "editclientdata")
        {
            // Client data editing. The directory-sourced fields in #edituseradtable are shown
            // read-only, and the form widens to 850px when #addata is present. Typing in a field
            // or clicking the image beside a checkbox checks that row's checkbox, which marks the
            // row as edited. The image delete link sets #delimg to '1', puts back the picture from
            // data-oldsrc and hides the image info. The team and leader rules and the select-all
            // links work as in the team selection form.
            __w.Write("\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $('#edituseradtable input, #edituseradtable textarea').attr('disabled', 'disabled');\r\n        if ($('#addata').length != 0) $('#frmeditclientdata').css('width', '850px');\r\n\r\n        teamselect();\r\n        leaderselect();\r\n    });\r\n    $(document).off('click', '#newuserpic');\r\n    $(document).on('click', '#newuserpic', function (e) {\r\n        e.preventDefault();\r\n        initFileUpload('");
            __w.Write(LS.General.PathPrefix());
            __w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=uploadhduserimage&id=");
            // The upload URL carries this request's id, HTML-encoded, so the uploaded image is
            // stored for the user being edited.
            __w.Write(HttpUtility.HtmlEncode(Request["id"]));
            // The remaining pieces interleave PathPrefix() into the icon image paths of the
            // select-all link labels.
            __w.Write("');\r\n        openFileUploadDialog();\r\n    });\r\n\r\n    $(document).off('click', '.team');\r\n    $(document).on('click', '.team', function () {\r\n        if ($(this).prop('checked')) {\r\n            $(this).closest('tr').find('.leaderlbl').css('color', 'inherit');\r\n            $(this).closest('tr').find('.leader').removeAttr('disabled');\r\n        }\r\n        else {\r\n            $(this).closest('tr').find('.leaderlbl').css('color', '#aaa');\r\n            $(this).closest('tr').find('.leader').attr('disabled', 'disabled');\r\n            $(this).closest('tr').find('.leader').attr('checked', false);\r\n            leaderselect();\r\n        }\r\n        teamselect();\r\n    });\r\n\r\n    $(document).off('click', '.leader');\r\n    $(document).on('click', '.leader', function () {\r\n        leaderselect();\r\n    });\r\n\r\n    function teamselect() {\r\n        var ids = '';\r\n        $('.team:checked').each(function () {\r\n            if (ids != '') ids += ',';\r\n            ids += $(this).val();\r\n        });\r\n        $('#teams').val(ids);\r\n    }\r\n\r\n    function leaderselect() {\r\n        var ids = '';\r\n        $('.leader:checked').each(function () {\r\n            if (ids != '') ids += ',';\r\n            ids += $(this).val();\r\n        });\r\n        $('#leaders').val(ids);\r\n    }\r\n\r\n    $(document).off('click', '#selectallteams');\r\n    $(document).on('click', '#selectallteams', function (e) {\r\n        e.preventDefault();\r\n        if ($(this).attr('data-all') == '0') {\r\n            $('#agentteamstbl .team:not(:checked)').trigger('click');\r\n            //            $('#agentteamstbl .leader:unchecked').trigger('click');\r\n            $(this).attr('data-all', '1');\r\n            $(this).html('<img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/red_cross.png\" width=\"16\" height=\"16\"/>&nbsp; Deselect all teams');\r\n        }\r\n        else {\r\n            $('#agentteamstbl .team:checked').trigger('click');\r\n            $('#agentteamstbl .leader:checked').trigger('click');\r\n            $(this).attr('data-all', '0');\r\n            $(this).html('<img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/tick.png\" />&nbsp; Select all teams');\r\n            $('#selectallleader').html('<img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/tick.png\" width=\"16\" height=\"16\"/>&nbsp; Select all leaders');\r\n        }\r\n    });\r\n\r\n    $(document).off('click', '#selectallleader');\r\n    $(document).on('click', '#selectallleader', function (e) {\r\n        e.preventDefault();\r\n        if ($(this).attr('data-all') == '0') {\r\n            $('#agentteamstbl .team:not(:checked)').trigger('click');\r\n            $('#agentteamstbl .leader:not(:checked)').trigger('click');\r\n            $(this).attr('data-all', '1');\r\n            $('#selectallteams').html('<img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/red_cross.png\" width=\"16\" height=\"16\"/>&nbsp; Deselect all teams');\r\n            $(this).html('<img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/red_cross.png\" width=\"16\" height=\"16\"/>&nbsp; Deselect all leaders');\r\n        }\r\n        else {\r\n            $('#agentteamstbl .leader:checked').trigger('click');\r\n            $(this).attr('data-all', '0');\r\n            $(this).html('<img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/tick.png\" width=\"16\" height=\"16\"/>&nbsp; Select all leaders');\r\n        }\r\n    });\r\n\r\n    $(document).off('click', '#frmeditclientdata table img');\r\n    $(document).on('click', '#frmeditclientdata table img', function () {\r\n        if ($(this).prev().is('input:checkbox')) $(this).prev().trigger('click');\r\n    });\r\n    $(document).off('keyup', '#frmeditclientdata table input, #frmeditclientdata table textarea');\r\n    $(document).on('keyup', '#frmeditclientdata table input, #frmeditclientdata table textarea', function () {\r\n        $(this).closest('tr').find('input:checkbox').prop('checked', true);\r\n    });\r\n\r\n    $(document).on('click', '#frmeditclientdata #imgInfo #imgDel', function (e) {\r\n        e.preventDefault();\r\n        $('#frmeditclientdata #delimg').val('1');\r\n        $('#frmeditclientdata #picture').attr('src', $('#frmeditclientdata #picture').attr('data-oldsrc'));\r\n        $('#frmeditclientdata #imgInfo').hide();\r\n    });\r\n</script>\r\n    ");
            // Index 9 is the client data form.
            parameterContainer.Controls[9].RenderControl(__w);
            __w.Write("\r\n");
        }else
        if (!IsPostBack && Request["action"] == "uploadhduserimage")
        {
            // Image upload needs no script here; index 10 is written on its own.
            parameterContainer.Controls[10].RenderControl(__w);
            __w.Write("\r\n    \r\n");
        }else
        if (!IsPostBack && Request["action"] == "userinfo")
        {
            // Reads the first row of a join of users with agents and directory users.
            // DataTable.Rows[0] needs at least one row; with none, the indexer throws and nothing
            // of this branch is written.
            DataRow DT = LS.DB.ExecuteDataset(@"SELECT htblusers.email, htblusers.img, htblusers.name, htblusers.metrocolor, htblusers.description, htblusers.address, htblusers.telephone, htblusers.mobile, htblusers.fax, 
                    htblusers.company, htblagents.active, htblagents.footer, tblADusers.Username AS ADusername, tblADusers.Userdomain AS ADuserdomain,
                    htblusers.userdomain, htblusers.username
                    FROM         htblusers LEFT OUTER JOIN
                    htblagents ON htblusers.userid = htblagents.userid LEFT OUTER JOIN
                    tblADusers ON htblusers.username = tblADusers.Username", new IDbDataParameter[0]).Rows[0];
            // The user info output is a fixed heading and an empty table; none of the row's
            // columns are written.
            __w.Write("\r\n    <h2>User data</h2>\r\n    <table style=\"font-family:Arial, Helvetica, sans-serif;font-size: 12px;\">\r\n        \r\n        <tr>\r\n            <td></td>\r\n        </tr>\r\n    </table>\r\n");
        }else
        if (Request["action"] == "addlocalclients" && !IsPostBack)
        {
            // Local client picker: only a link colour rule precedes the form.
            __w.Write("\r\n<style type=\"text/css\">\r\n            \r\n    #selectuserfrm a {\r\n        color: #0084B4;\r\n    }\r\n            \r\n</style>\r\n\r\n    ");
            // Index 11 is the local client form.
            parameterContainer.Controls[11].RenderControl(__w);
            __w.Write("\r\n    \r\n");
        }else
        if (Request["action"] == "oldwebroles")
        {
            // Read-only view of old web roles. On load the dialog's first button is removed and
            // the one that remains is relabelled "Close". This branch has no IsPostBack condition,
            // so it renders on postbacks too.
            __w.Write("\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n            $('#oldwebrolesfrm').parent().parent().find('.ui-dialog-buttonset button:first-child').remove();\r\n            $('#oldwebrolesfrm').parent().parent().find('.ui-dialog-buttonset button span').html('Close');\r\n        });\r\n    </script>\r\n    ");
            // Index 12 is the old web roles view.
            parameterContainer.Controls[12].RenderControl(__w);
            __w.Write("\r\n");
        }else
        if (Request["action"] == "changemembers" && !IsPostBack)
        {
            // Group membership editor with two lists, #possiblegroups and #currentgroups. Moving
            // options tags them with data-selected='1' and appends them to the other list. That
            // list is then sorted by text by rewriting each option's value, text, title and
            // attributes in order, and the tagged options are selected again. For example, moving
            // "Sales" next to "Admins" leaves "Admins" first with "Sales" still selected.
            // setSelectedGroups joins the current values with '|||' into #selectedgroups. It shows
            // the UAC notice only when uacinfo was set by an add, then resets the flag. A custom
            // group is HTML-encoded and appended to #currentgroups as selected. "Clear all" moves
            // every current option back.
            __w.Write("\r\n    <style type=\"text/css\">\r\n        #changemembersfrm select {\r\n            list-style: none;\r\n            width: 300px;\r\n            height: 350px;\r\n            overflow-y: auto;\r\n            overflow-x: hidden;\r\n            padding: 6px;\r\n            margin: 10px 0px 0px 0px;\r\n            border-radius: 5px;\r\n        }\r\n        #changemembersfrm select option {\r\n            width: 280px;\r\n            float: left;\r\n            white-space: nowrap;\r\n            word-break: break-all;\r\n            word-wrap: break-word;\r\n            text-overflow: ellipsis;\r\n            overflow: hidden;\r\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        var uacinfo = false;\r\n        $(document).ready(function () {\r\n            setSelectedGroups();\r\n        });\r\n\r\n        $(\"#changemembersfrm #addcf\").off(\"click\");\r\n        $(\"#changemembersfrm #addcf\").on(\"click\", function (event) {\r\n            event.preventDefault();\r\n\r\n            $(\"#possiblegroups option:selected\").each(function () {\r\n                $(this).attr('data-selected', '1');\r\n                if ($(this).attr('data-uac') === '1') uacinfo = true;\r\n            });\r\n\r\n            $(\"#changemembersfrm #possiblegroups option:selected\").appendTo(\"#currentgroups\");\r\n\r\n            var options = $('#changemembersfrm  #currentgroups option');\r\n            var arr = options.map(function (_, o) { return { t: $(o).text(), v: o.value, tt: $(o).attr('title'), sel: $(o).attr('data-selected'), uac: $(o).attr('data-uac') }; }).get();\r\n            arr.sort(function (o1, o2) { return o1.t > o2.t ? 1 : o1.t < o2.t ? -1 : 0; });\r\n            options.each(function (i, o) {\r\n                o.value = arr[i].v;\r\n                $(o).text(arr[i].t);\r\n                $(o).attr('title', arr[i].tt);\r\n                $(o).attr('data-selected', arr[i].sel);\r\n                $(o).attr('data-uac', arr[i].uac);\r\n            });\r\n\r\n            $(\"#currentgroups option\").prop(\"selected\", false);\r\n            $(\"#currentgroups option[data-selected='1']\").prop(\"selected\", true).removeAttr('data-selected');\r\n\r\n            setSelectedGroups();\r\n        });\r\n        $(\"#changemembersfrm #remcf\").off(\"click\");\r\n        $(\"#changemembersfrm #remcf\").on(\"click\", function (event) {\r\n            event.preventDefault();\r\n\r\n            $(\"#currentgroups option:selected\").each(function () {\r\n                $(this).attr('data-selected', '1');\r\n            });\r\n\r\n            $(\"#changemembersfrm #currentgroups option:selected\").appendTo(\"#possiblegroups\");\r\n\r\n            var options = $('#changemembersfrm  #possiblegroups option');\r\n            var arr = options.map(function (_, o) { return { t: $(o).text(), v: o.value, tt: $(o).attr('title'), sel: $(o).attr('data-selected'), uac: $(o).attr('data-uac') }; }).get();\r\n            arr.sort(function (o1, o2) { return o1.t > o2.t ? 1 : o1.t < o2.t ? -1 : 0; });\r\n            options.each(function (i, o) {\r\n                o.value = arr[i].v;\r\n                $(o).text(arr[i].t);\r\n                $(o).attr('title', arr[i].tt);\r\n                $(o).attr('data-selected', arr[i].sel);\r\n                $(o).attr('data-uac', arr[i].uac);\r\n            });\r\n\r\n            $(\"#possiblegroups option\").prop(\"selected\", false);\r\n            $(\"#possiblegroups option[data-selected='1']\").prop(\"selected\", true).removeAttr('data-selected');\r\n\r\n            setSelectedGroups();\r\n        });\r\n\r\n        function setSelectedGroups() {\r\n            var dafields = '';\r\n            var uacprobs = '';\r\n            $('#currentgroups option').each(function () {\r\n                if (dafields != '') dafields += '|||';\r\n                dafields += $(this).val();\r\n                if ($(this).attr('data-uac') === '1') {\r\n                    uacprobs += '<ul style=\"padding: 0px;\">' + $(this).html() + '</ul>';\r\n                }\r\n            });\r\n            $('#selectedgroups').val(dafields);\r\n            $('#changemembersfrm').removeAttr('data-selected');\r\n            if (uacinfo && uacprobs != '') CustomAlert('These groups might not be accessible when UAC is enabled: <br/><ul>' + uacprobs + '</ul>.', 'Info', 'info');\r\n            uacinfo = false;\r\n        }\r\n\r\n        $(document).off('click', '#changemembersfrm #addcustomgroup');\r\n        $(document).on('click', '#changemembersfrm #addcustomgroup', function (e) {\r\n            e.preventDefault();\r\n            if ($('#customgroup').val() != '') {\r\n                $(\"#currentgroups option\").prop(\"selected\", false);\r\n                $('#changemembersfrm #currentgroups').append('<option value=\"' + htmlEncode($('#customgroup').val()) + '\" title=\"' + htmlEncode($('#customgroup').val()) + '\" data-selected=\"1\">' + htmlEncode($('#customgroup').val()) + '</option>');\r\n                $(\"#currentgroups option[data-selected='1']\").prop(\"selected\", true).removeAttr('data-selected');\r\n                $('#customgroup').val('');\r\n                setSelectedGroups();\r\n            }\r\n        });\r\n\r\n        $(document).off('click', '#changemembersfrm #clearallcurrent');\r\n        $(document).on('click', '#changemembersfrm #clearallcurrent', function (e) {\r\n            e.preventDefault();\r\n            $(\"#currentgroups option:selected\").each(function () {\r\n                $(this).attr('data-selected', '1');\r\n            });\r\n\r\n            $(\"#changemembersfrm #currentgroups option\").appendTo(\"#possiblegroups\");\r\n\r\n            var options = $('#changemembersfrm  #possiblegroups option');\r\n            var arr = options.map(function (_, o) { return { t: $(o).text(), v: o.value, tt: $(o).attr('title'), sel: $(o).attr('data-selected'), uac: $(o).attr('data-uac') }; }).get();\r\n            arr.sort(function (o1, o2) { return o1.t > o2.t ? 1 : o1.t < o2.t ? -1 : 0; });\r\n            options.each(function (i, o) {\r\n                o.value = arr[i].v;\r\n                $(o).text(arr[i].t);\r\n                $(o).attr('title', arr[i].tt);\r\n                $(o).attr('data-selected', arr[i].sel);\r\n                $(o).attr('data-uac', arr[i].uac);\r\n            });\r\n\r\n            $(\"#possiblegroups option\").prop(\"selected\", false);\r\n            $(\"#possiblegroups option[data-selected='1']\").prop(\"selected\", true).removeAttr('data-selected');\r\n\r\n            setSelectedGroups();\r\n        });\r\n\r\n    </script>\r\n   ");
            // Index 13 is the group membership form.
            parameterContainer.Controls[13].RenderControl(__w);
            __w.Write("\r\n");
        }
    }
}
}
