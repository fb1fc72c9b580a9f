<%@ Page Title="" Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" Inherits="configuration_Translations_Default" %>
<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="server">
    <title>Translations | Configuration</title>
    <style type="text/css">

        #tblTranslations >  tbody > tr > td:not(:first-child){
        white-space: normal
        }
    </style>
    <script type="text/javascript">
        var languages;
        var selectedLanguage;
        var defaultLanguage;

        $(document).ready(function() {
            //set menu active
            $("#navigationLeft a#translations").addClass("active");

            //serialize languages to JS Object
            languages = <%=Newtonsoft.Json.JsonConvert.SerializeObject(Languages)%>;

            //set default language dropdown
            getDefaultLanguage();

            //set language list
            updateLanguagesSelection("ENG");

            //get Translations table for selected language
            getTranslations($('#selectedLanguage').val());

        }); 

        $(document).on('change', '#selectedLanguage', function () {
            getTranslations($(this).val());
        });

        $(document).on('change', '#languageEnabled', function () {
            var selectedLangCode = $('#selectedLanguage').val();
            var langEnabled = $("#languageEnabled").prop('checked');

            $.post('<%=LS.General.PathPrefix()%>configuration/Translations/TranslationsActions.aspx?'+
            'action=enableLanguage'+
            '&languageEnabled=' + langEnabled + 
            '&selectedLanguageCode=' + selectedLangCode, function(data) {
                if (data.Error) {
                    CustomAlert(data.Error, 'Error', 'error');
                } 
            });
            updateLanguages(selectedLangCode, langEnabled);
            updateLanguagesSelection(selectedLangCode);
            updateSelectDefaultLanguage(defaultLanguage);
        });

        $(document).on('change', '#defaultLanguage', function () {
            var defaultLangCode = $('#defaultLanguage').val();

            $.post('<%=LS.General.PathPrefix()%>configuration/Translations/TranslationsActions.aspx?'+
            'action=updateDefaultLanguage'+
            '&selectedLanguageCode=' + defaultLangCode, function(data) {
                if (data.Error) {
                    CustomAlert(data.Error, 'Error', 'error');
                } 
            });

            updateDefaultLanguage(defaultLangCode);

        });

        function getSelectedLanguage(languageCode) {
            $.each(languages, function (idx, elem) {
                if (elem.Code === languageCode) {
                    selectedLanguage = elem;
                }
            });
        }

        function getDefaultLanguage() {
            $.post('<%=LS.General.PathPrefix()%>configuration/Translations/TranslationsActions.aspx?action=getDefaultLanguage', function(data) {
                data = JSON.parse(data);
                if (data.Error) CustomAlert(data.Error, 'Error', 'error');
                else defaultLanguage = data;
                updateSelectDefaultLanguage(data);
            });
        }
        
        function updateSelectDefaultLanguage(language) {
        var name;       
            var select = $('<select class="selectpicker" style="margin-bottom: 5px;" id="defaultLanguage" name="defaultLanguage">');
             $.each(languages, function (idx, elem) {
             if (elem.Name == null || 0 === elem.Name.length)
                     name = elem.EnglishName;
                 else name = elem.Name;
                    if (elem.Enabled===true) {
                        var option = $('<option>').attr('value', elem.Code).text(name);
                        if (language.Id === elem.Id) option.attr('selected', 'selected');
                        select.append(option);
                    }
                });
                
                $('#defaultLanguageDiv').empty().append(select);
                 $('#defaultLanguage').selectpicker(
            {
                showIcon: true
            });
        }

        function updateLanguagesSelection(languageCode) {
            var select = $('<select class="selectpicker" style="margin-bottom: 5px;" id="selectedLanguage" name="selectedLanguage">');
            var languageArray = $.map(languages,
                function(value, index) {
                    return [value];
                });
            $.each(languageArray.sort(SortByEnabled), function(idx, elem) {
                 var name;
                 if (elem.Name == null || 0 === elem.Name.length)
                     name = elem.EnglishName;
                 else name = elem.Name + ' (' + elem.EnglishName + ')';

                 var enabled='';

                 if (elem.Enabled && elem.Supported)
                     enabled = ' (enabled/supported)';
                 else if (elem.Enabled)
                     enabled = ' (enabled)';
                 else if (elem.Supported)
                     enabled = ' (supported)';

                 var option = $('<option>').attr('value', elem.Code).text(name + enabled);
                 if (elem.Code ===languageCode) option.attr('selected', 'selected');
                 select.append(option);
             });
                
                $('#languagesDiv').empty().append(select);
                 $('#selectedLanguage').selectpicker(
            {
                showIcon: true
            });
        }

        function SortByEnabled(a, b){
                var aEnabled = a.Enabled;
                var bEnabled = b.Enabled; 
                return ((aEnabled > bEnabled) ? -1 : ((aEnabled < bEnabled) ? 1 : 0));
}


        function updateLanguages(languageCode, languageEnabled) {
            $.each(languages, function (idx, elem) {
                if (elem.Code === languageCode) {
                    languages[idx].Enabled = languageEnabled;
                }
            });
        }

        function updateDefaultLanguage(languageCode) {
            $.each(languages, function (idx, elem) {
                if (elem.Code === languageCode) {
                    defaultLanguage = elem;
                }
            });
        }

        function getTranslations(languageCode) {
            getSelectedLanguage(languageCode);
            $('#languageLabel').text(selectedLanguage.Name);
            $("#languageEnabled").prop('checked', selectedLanguage.Enabled);

            if (languageCode == 'ENG') {
                $("#languageEnabled").attr("disabled", true);
            } else {
                $("#languageEnabled").removeAttr("disabled");
            }

            ShowLoading();
            $.post('<%=LS.General.PathPrefix()%>configuration/Translations/TranslationsActions.aspx?action=getTranslation&selectedLanguageCode=' + languageCode, function (data) {
                data = JSON.parse(data);
                if (data.Error) CustomAlert(data.Error, 'Error', 'error');


                var translationTable = $('<table class="configtable translationsTable" style="margin: 5px 0px 5px 0px;" id="tblTranslations">');
                translationTable.append('<thead><th width="16">&nbsp;</th><th class="hidden"></th><th>Value</th><th>Translation</th></thead>');
                
                var tBody = $('<tbody>');
                $.each(data, function (idx, elem) {
                    tBody.append($('<tr>')
                        .append('<td class="lock"><img src="<%=LS.General.PathPrefix()%>images/customfields.png" width="16" height="16" /></td>')
                        .append($('<td width="0" class="hidden lock" axis="Key">').text(elem.Key))
                        .append($('<td class="lock">').text(elem.Value))
                        .append($('<td axis="translation">').text(elem.Translation)));
                });
                tBody.append('<tr class="dummy">' +
                    '<td class="lock"><img src="<%=LS.General.PathPrefix()%>images/customfields.png" width="16" height="16" width="16" height="16"/></td>' +
                    '<td width="0" class="hidden lock" axis="Key"></td>' +
                    '<td class="lock"></td>' +
                    '<td axis="translation"></td>' +
                    '</tr>');
                
                translationTable.append(tBody);
               
                 $('#translationBodyDiv').empty().append(translationTable);
                 $('#selectedLanguage').selectpicker(
                    {
                        showIcon: true
                    });
                window.tables = MakeConfigtablesArray("#tblTranslations", "TranslationsActions.aspx?selectedLanguageCode=" + $('#selectedLanguage').val()); 
                HideLoading();            
            });
        }

    function ShowLoading() {
        $("#loadingDialog").show();
        $("#loadingDialog2").show();
    }
    function HideLoading() {
        $("#loadingDialog").hide();
        $("#loadingDialog2").hide();
    }

    $(document).on('keydown', '#tblTranslations input', function(e) {
        if(!$(this).hasClass('specialsigns')) $(this).addClass('specialsigns');
    });
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id='loadingDialog' class='ui-widget-overlay' style='position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1001; display: none;'></div>
    <div id='loadingDialog2' style='padding: 5px;border: 1px solid black; background-color: white;color: black; font-size: 20px;position:fixed;top:50%;left:40%; z-index: 1009; display: none;'><img style='float:left;margin-right:5px;' src='<%=LS.General.PathPrefix()%>images/loading.gif' width="24" height="24"/><div style='float:left;'>Processing ...</div></div>
    <div class="configbartop">
        Default Language</div>
    <table style="margin-left: -3px;" id="tblDefaultLanguage">
        <tr>
            <td>
                <label>
                    Default Language:</label>
            </td>
            <td>
                <div id="defaultLanguageDiv">
                </div>
            </td>
            <td>
                <td>
                    <img align="absbottom" class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix()%>images/unknown16.png"
                        width="16" height="16" rel="1Default language set when creating new users." />
                </td>
            </td>
        </tr>
    </table>
    <div class="configbar">
        Translations</div>
    <table style="margin-left: -3px;">
        <tr>
            <td>
                <label>
                    Languages:</label>
            </td>
            <td>
                <div id="languagesDiv">
                </div>
            </td>
        </tr>
    </table>
    <br />
    <table style="margin-left: -3px;">
        <tr>
            <td>
                <label for="languageEnabled">Enabled:</label>
                <input type="checkbox" id="languageEnabled" />
            </td>
        </tr>
    </table>
    <br />
    <div id="translationBodyDiv">
    </div>
    <br class="clear" />
</asp:Content>
