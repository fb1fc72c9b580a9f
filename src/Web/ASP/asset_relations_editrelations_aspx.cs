namespace ASP {
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.WebPageCodeDomTreeGenerator", "3.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class asset_relations_editrelations_aspx : Asset_Relations_EditRelations, System.Web.IHttpHandler {
        
        private static bool @__initialized;

        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public asset_relations_editrelations_aspx() {
            string[] dependencias;
            this.AppRelativeVirtualPath = "~/Asset/Relations/EditRelations.aspx";
            if ((asset_relations_editrelations_aspx.@__initialized == false)) {
                dependencias = new string[2];
                dependencias[0] = "~/Asset/Relations/EditRelations.aspx";
                dependencias[1] = "~/Asset/Relations/EditRelations.aspx.cs";
                asset_relations_editrelations_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencias);
                asset_relations_editrelations_aspx.@__initialized = true;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(asset_relations_editrelations_aspx @__ctrl) {
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n<style type=\"text/css\">\r\n" +
                    "    .startdateinput, .enddateinput {\r\n" +
                    "        width: 92px;\r\n" +
                    "        display: none;\r\n" +
                    "    }\r\n" +
                    "    .relationDataDiv {\r\n" +
                    "        top: 21px;\r\n" +
                    "    }\r\n" +
                    "    ");
            if (LS.General.GetIEBrowserMode().Contains("Chrome")) {
                @__w.Write("\r\n        .relationDataDiv {\r\n            top: 18px;\r\n        }\r\n    ");
            }
            @__w.Write("\r\n</style>\r\n" +
                    "<script type=\"text/javascript\">\r\n" +
                    "    var newRelationCounter = 0;\r\n" +
                    "\r\n" +
                    "    $(document).ready(function () {\r\n" +
                    "        $('#addAssetRelationStartDate').bind(\"paste\", function (e) {\r\n" +
                    "            e.preventDefault();\r\n" +
                    "        });\r\n" +
                    "        $('#addUserRelationdate').bind(\"paste\", function (e) {\r\n" +
                    "            e.preventDefault();\r\n" +
                    "        });\r\n" +
                    "        $(\".startdateinput\").bind(\"paste\", function (e) {\r\n" +
                    "            e.preventDefault();\r\n" +
                    "        });\r\n" +
                    "        $(\".enddateinput\").bind(\"paste\", function (e) {\r\n" +
                    "            e.preventDefault();\r\n" +
                    "        });\r\n" +
                    "\r\n" +
                    "        $(\"#assetRelations\").css(\"margin-top\", (($(\"#customfieldstable1\").height() - 480) < 30 ? 30 : ($(\"#customfieldstable1\").height() - 480)) + \"px\");\r\n" +
                    "        $(\"#relationspacer\").css(\"margin-top\", (($(\"#customfieldstable1\").height() - 530) < -20 ? -20 : ($(\"#customfieldstable1\").height() - 530)) + \"px\");\r\n" +
                    "\r\n" +
                    "        $(\".startdateinput\").hide();\r\n" +
                    "        $(document).on('click', '.startdate', function() {\r\n" +
                    "            $(this).contents().filter(function(){\r\n" +
                    "                return (this.nodeType === 3);\r\n" +
                    "            }).remove();\r\n" +
                    "            $(this).find(\".startdateinput\").show();\r\n" +
                    "            $(this).find(\".startdateinput\").datepicker({\r\n" +
                    "                dateFormat: '");
            @__w.Write(LS.User.Current().JDateFormat);
            @__w.Write("',\r\n                firstDay: '");
            @__w.Write(LS.User.Current().Firstdayofweek);
            @__w.Write("',\r\n" +
                    "                onSelect: function (dateText, inst) {\r\n" +
                    "                    $(this).parent().contents().filter(function(){\r\n" +
                    "                        return (this.nodeType === 3);\r\n" +
                    "                    }).remove();\r\n" +
                    "                    $(this).parent().append($(this).val());\r\n" +
                    "                    $(this).attr('data-lastval', $(this).val());\r\n" +
                    "                    $(this).attr('value', $(this).val());\r\n" +
                    "                    $(this).hide();\r\n" +
                    "                }\r\n" +
                    "            });\r\n" +
                    "            $(this).find(\".startdateinput\").datepicker('show');\r\n" +
                    "        });\r\n" +
                    "\r\n" +
                    "        $(\".enddateinput\").hide();\r\n" +
                    "        $(document).on('click', '.enddate', function () {\r\n" +
                    "            $(this).contents().filter(function(){\r\n" +
                    "                return (this.nodeType === 3);\r\n" +
                    "            }).remove();\r\n" +
                    "            $(this).find(\".enddateinput\").show();\r\n" +
                    "            $(this).find(\".enddateinput\").datepicker({\r\n" +
                    "                dateFormat: '");
            @__w.Write(LS.User.Current().JDateFormat);
            @__w.Write("',\r\n                firstDay: '");
            @__w.Write(LS.User.Current().Firstdayofweek);
            @__w.Write("',\r\n" +
                    "                onSelect: function (dateText, inst) {\r\n" +
                    "                    $(this).parent().contents().filter(function(){\r\n" +
                    "                        return (this.nodeType === 3);\r\n" +
                    "                    }).remove();\r\n" +
                    "                    $(this).parent().append($(this).val());\r\n" +
                    "                    $(this).attr('data-lastval', $(this).val());\r\n" +
                    "                    $(this).attr('value', $(this).val());\r\n" +
                    "                    $(this).hide();\r\n" +
                    "                }\r\n" +
                    "            });\r\n" +
                    "            $(this).find(\".enddateinput\").datepicker('show');\r\n" +
                    "        });\r\n" +
                    "\r\n" +
                    "            $(document).on('focusout', '.startdateinput', function() {\r\n" +
                    "            var focusoutel = $(this);\r\n" +
                    "            setTimeout(function() {\r\n" +
                    "                if(focusoutel.css('display') != 'none') {\r\n" +
                    "                    focusoutel.val(focusoutel.attr('data-lastval'));\r\n" +
                    "                    focusoutel.parent().append(focusoutel.attr('data-lastval'));\r\n" +
                    "                    focusoutel.hide();\r\n" +
                    "                }\r\n" +
                    "            }, 100);\r\n" +
                    "        });\r\n" +
                    "\r\n" +
                    "        $(document).on('focusout', '.enddateinput', function() {\r\n" +
                    "            var focusoutel = $(this);\r\n" +
                    "            setTimeout(function() {\r\n" +
                    "                if (focusoutel.css('display') != 'none') {\r\n" +
                    "                    if (focusoutel.val() === '') {\r\n" +
                    "                        focusoutel.attr('data-lastval', '');\r\n" +
                    "                    }\r\n" +
                    "                    focusoutel.val(focusoutel.attr('data-lastval'));\r\n" +
                    "                    focusoutel.parent().append(focusoutel.attr('data-lastval'));\r\n" +
                    "                    focusoutel.attr('value', focusoutel.val());\r\n" +
                    "                    focusoutel.hide();\r\n" +
                    "                }\r\n" +
                    "            }, 100);\r\n" +
                    "        });\r\n" +
                    "    });\r\n" +
                    "            \r\n" +
                    "    $(document).on('click', '.deleteAssetRelation', function(ee) {\r\n" +
                    "        ee.preventDefault();\r\n" +
                    "        var addID  = ($(this).attr('href') != '#') ? $(this).attr('href') : $(this).attr('rel');\r\n" +
                    "        $('#removeAssetRelations').val($('#removeAssetRelations').val() + ',' + addID);\r\n" +
                    "        $(this).parent().parent().nextAll().each(function() {\r\n" +
                    "            if ($(this).hasClass('ne')) $(this).removeClass('ne');\r\n" +
                    "            else $(this).addClass('ne');\r\n" +
                    "        });\r\n" +
                    "        $(this).parent().parent().remove();\r\n" +
                    "    });\r\n" +
                    "            \r\n" +
                    "    $(document).on('click', '.deleteUserRelation', function(ee) {\r\n" +
                    "        ee.preventDefault();\r\n" +
                    "        var addID = ($(this).attr('href') != '#') ? $(this).attr('href') : $(this).attr('rel');\r\n" +
                    "        $('#removeUserRelations').val($('#removeUserRelations').val() + ',' + addID);\r\n" +
                    "        $(this).parent().parent().nextAll().each(function() {\r\n" +
                    "            if ($(this).hasClass('ne')) $(this).removeClass('ne');\r\n" +
                    "            else $(this).addClass('ne');\r\n" +
                    "        });\r\n" +
                    "        $(this).parent().parent().remove();\r\n" +
                    "    });\r\n" +
                    "\r\n" +
                    "    $(document).on('click', '#addAssetRelationButton', function(ee) {\r\n" +
                    "        ee.preventDefault();\r\n" +
                    "\r\n" +
                    "        if ($('#addAssetRelationEndDate').val() !== '' && $.datepicker.parseDate('");
            @__w.Write(LS.User.Current().JDateFormat);
            @__w.Write("', $('#addAssetRelationStartDate').val()) > $.datepicker.parseDate('");
            @__w.Write(LS.User.Current().JDateFormat);
            @__w.Write("', $('#addAssetRelationEndDate').val())) CustomAlert('Please select an end date that is later than the start date.');\r\n" +
                    "        else if ($('#addAssetRelationChildSelect').val() === '-1' && $('#addAssetRelationParentSelect').val() === '-1') CustomAlert('Please select a related asset.');\r\n" +
                    "        else {\r\n" +
                    "            console.log($('#addAssetRelationStartDate').val());\r\n" +
                    "            console.log($('#addAssetRelationEndDate').val());\r\n" +
                    "\r\n" +
                    "            var teller;\r\n" +
                    "            if ($('#assetRelationsTable tbody tr:last-child').hasClass('ne')) teller = 1;\r\n" +
                    "            else teller = 0;\r\n" +
                    "            var child = $('#addAssetRelationChildSelect').val() === '-1';\r\n" +
                    "\r\n" +
                    "            var parentAsset = child ? $('#addAssetRelationParentSelect').val() : '0';\r\n" +
                    "            var childAsset = child ? '0' : $('#addAssetRelationChildSelect').val();\r\n" +
                    "            var relationType = $('#addAssetRelationTypeSelect').val();\r\n" +
                    "            var date = $(\"#addAssetRelationStartDate\").val();\r\n" +
                    "            if (date === '') date = $.datepicker.formatDate('");
            @__w.Write(LS.User.Current().JDateFormat);
            @__w.Write("', new Date());\r\n" +
                    "            var date2 = $(\"#addAssetRelationEndDate\").val();\r\n" +
                    "            addAssetRelation(parentAsset, childAsset, relationType, teller, child, date, date2);\r\n" +
                    "                   \r\n" +
                    "        }\r\n" +
                    "    });\r\n" +
                    "\r\n" +
                    "    function newRelDatePicker() {\r\n" +
                    "        $(\".newstartdateasset\").datepicker({ \r\n" +
                    "            dateFormat: '");
            @__w.Write(LS.User.Current().JDateFormat);
            @__w.Write("',\r\n            firstDay: '");
            @__w.Write(LS.User.Current().Firstdayofweek);
            @__w.Write("',\r\n" +
                    "            onSelect: function (dateText, inst) {\r\n" +
                    "                var dateel = $(this);\r\n" +
                    "                var newuserrels = $('#newAssetRelations').val().split(',');\r\n" +
                    "                var newval = '';\r\n" +
                    "                for(var i = 0; i < newuserrels.length; i++) {\r\n" +
                    "                    var splitteduserrel = newuserrels[i].split(';');\r\n" +
                    "                    if(dateel.attr('rel') === splitteduserrel[0].substring(1)) newval+= (newval === '' ? '' : ',') + splitteduserrel[0] + ';' + splitteduserrel[1] + \";\" + splitteduserrel[2] + \";\" + splitteduserrel[3] + ';' + dateel.val() + ';' + splitteduserrel[5];\r\n" +
                    "                    else newval += (newval === '' ? '' : ',') + newuserrels[i];\r\n" +
                    "                }\r\n" +
                    "                $('#newAssetRelations').val(newval);\r\n" +
                    "                $(this).parent().contents().filter(function(){\r\n" +
                    "                    return (this.nodeType === 3);\r\n" +
                    "                }).remove();\r\n" +
                    "                $(this).parent().append($(this).val());\r\n" +
                    "                $(this).attr('data-lastval', $(this).val());\r\n" +
                    "                $(this).hide();\r\n" +
                    "            }\r\n" +
                    "        });\r\n" +
                    "        $(\".newstartdateuser\").datepicker({ \r\n" +
                    "            dateFormat: '");
            @__w.Write(LS.User.Current().JDateFormat);
            @__w.Write("',\r\n            firstDay: '");
            @__w.Write(LS.User.Current().Firstdayofweek);
            @__w.Write("',\r\n" +
                    "            onSelect: function (dateText, inst) {\r\n" +
                    "                var dateel = $(this);\r\n" +
                    "                var newuserrels = $('#newUserRelations').val().split('#');\r\n" +
                    "                var newval = '';\r\n" +
                    "                for(var i = 0; i < newuserrels.length; i++) {\r\n" +
                    "                    var splitteduserrel = newuserrels[i].split(';');\r\n" +
                    "                    if(dateel.attr('rel') === splitteduserrel[0].substring(1)) newval+= (newval === '' ? '' : '#') + splitteduserrel[0] + ';' + splitteduserrel[1] + \";\" + splitteduserrel[2] + \";\" + splitteduserrel[3] + ';' + dateel.val() + ';' + splitteduserrel[5] + ';' + splitteduserrel[6];\r\n" +
                    "                    else newval += (newval === '' ? '' : '#') + newuserrels[i];\r\n" +
                    "                }\r\n" +
                    "                $('#newUserRelations').val(newval);\r\n" +
                    "                $(this).parent().contents().filter(function(){\r\n" +
                    "                    return (this.nodeType === 3);\r\n" +
                    "                }).remove();\r\n" +
                    "                $(this).parent().append($(this).val());\r\n" +
                    "                $(this).attr('data-lastval', $(this).val());\r\n" +
                    "                $(this).hide();\r\n" +
                    "            }\r\n" +
                    "        });\r\n" +
                    "        $(\".newenddateasset\").datepicker({ \r\n" +
                    "            dateFormat: '");
            @__w.Write(LS.User.Current().JDateFormat);
            @__w.Write("',\r\n            firstDay: '");
            @__w.Write(LS.User.Current().Firstdayofweek);
            @__w.Write("',\r\n" +
                    "            onSelect: function (dateText, inst) {\r\n" +
                    "                var dateel = $(this);\r\n" +
                    "                var newuserrels = $('#newAssetRelations').val().split(',');\r\n" +
                    "                var newval = '';\r\n" +
                    "                for(var i = 0; i < newuserrels.length; i++) {\r\n" +
                    "                    var splitteduserrel = newuserrels[i].split(';');\r\n" +
                    "                    if(dateel.attr('rel') === splitteduserrel[0].substring(1)) newval+= (newval === '' ? '' : ',') + splitteduserrel[0] + ';' + splitteduserrel[1] + \";\" + splitteduserrel[2] + \";\" + splitteduserrel[3] + ';' + splitteduserrel[4] + \";\" + dateel.val();\r\n" +
                    "                    else newval += (newval === '' ? '' : ',') + newuserrels[i];\r\n" +
                    "                }\r\n" +
                    "                $('#newAssetRelations').val(newval);\r\n" +
                    "                $(this).parent().contents().filter(function(){\r\n" +
                    "                    return (this.nodeType === 3);\r\n" +
                    "                }).remove();\r\n" +
                    "                $(this).parent().append($(this).val());\r\n" +
                    "                $(this).attr('data-lastval', $(this).val());\r\n" +
                    "                $(this).hide();\r\n" +
                    "            }\r\n" +
                    "        });\r\n" +
                    "        $(\".newenddateuser\").datepicker({ \r\n" +
                    "            dateFormat: '");
            @__w.Write(LS.User.Current().JDateFormat);
            @__w.Write("',\r\n            firstDay: '");
            @__w.Write(LS.User.Current().Firstdayofweek);
            @__w.Write("',\r\n" +
                    "            onSelect: function (dateText, inst) {\r\n" +
                    "                var dateel = $(this);\r\n" +
                    "                var newuserrels = $('#newUserRelations').val().split('#');\r\n" +
                    "                var newval = '';\r\n" +
                    "                for(var i = 0; i < newuserrels.length; i++) {\r\n" +
                    "                    var splitteduserrel = newuserrels[i].split(';');\r\n" +
                    "                    if(dateel.attr('rel') === splitteduserrel[0].substring(1)) newval+= (newval === '' ? '' : '#') + splitteduserrel[0] + ';' + splitteduserrel[1] + \";\" + splitteduserrel[2] + \";\" + splitteduserrel[3] + ';' + splitteduserrel[4] + ';' + dateel.val() + ';' + splitteduserrel[6];\r\n" +
                    "                    else newval += (newval === '' ? '' : '#') + newuserrels[i];\r\n" +
                    "                }\r\n" +
                    "                $('#newUserRelations').val(newval);\r\n" +
                    "                $(this).parent().contents().filter(function(){\r\n" +
                    "                    return (this.nodeType === 3);\r\n" +
                    "                }).remove();\r\n" +
                    "                $(this).parent().append($(this).val());\r\n" +
                    "                $(this).attr('data-lastval', $(this).val());\r\n" +
                    "                $(this).hide();\r\n" +
                    "            }\r\n" +
                    "        });\r\n" +
                    "        $(\".newstartdateasset, .newstartdateuser, .newenddateasset, .newenddateuser\").hide();\r\n" +
                    "    }\r\n" +
                    "\r\n" +
                    "    function addAssetRelation(parentAsset, childAsset, relationType, teller, child, date, date2) {\r\n" +
                    "        $('#newAssetRelations').val($('#newAssetRelations').val() + ($('#newAssetRelations').val() == '' ? '' : ',' ) + 'n' + newRelationCounter + ';' + parentAsset + ';' + childAsset + ';' + relationType + ';' + date + ';' + date2);\r\n" +
                    "\r\n" +
                    "        var tr = '<tr ' + (((teller++ % 2) == 0) ? 'class=\"ne\"' : '') + '>';\r\n" +
                    "        tr += '<td width=\"20\" align=\"center\" class=\"stippel\">' + (child ? '<img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top:2px\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/hand-point.png\"/>' : ('<img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top:2px\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/' + $('#addAssetRelationHiddenIcon').val() + '\"\\/>')) + '<\\/td>';\r\n" +
                    "\r\n" +
                    "        tr += '<td class=\"lef editablefield startdate\" align=\"left\" style=\"white-space: nowrap;\">';\r\n" +
                    "        tr += '<input rel=\"' + newRelationCounter + '\" class=\"startdateinput stylish newstartdateasset\" type=\"text\" value=\"' + date + '\" data-lastval=\"' + date + '\">' + date + '</td>';\r\n" +
                    "\r\n" +
                    "        tr += '<td class=\"lef editablefield enddate\" align=\"left\" style=\"white-space: nowrap;\">';\r\n" +
                    "        tr += '<input rel=\"' + newRelationCounter + '\" class=\"enddateinput stylish newenddateasset\" type=\"text\" value=\"' + date2 + '\" data-lastval=\"' + date2 + '\">' + date2 + '</td>';\r\n" +
                    "\r\n" +
                    "        tr += '<td class=\"lef\">' + (child ? 'This asset' : ('<a style=\"white-space: normal;\" class=\"popup\" rel=\"' + $('#addAssetRelationChildSelect').val() + '\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("asset.aspx?assetid=' + $('#addAssetRelationChildSelect').val() + '\">' + ($(\"#addAssetRelationChildSelect option:selected\").html().length > 22 ? $(\"#addAssetRelationChildSelect option:selected\").html().substr(0, 20) + \"...\" : $(\"#addAssetRelationChildSelect option:selected\").html()) + '<\\/a>')) + '<\\/td>';\r\n" +
                    "        tr += '<td width=\"20\" align=\"center\" class=\"stippel\" style=\"border-left: 1px dotted #E1E1E1;\"><img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top:2px\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/' + $('#addAssetRelationTypeSelect option:selected').data('icon') + '\"/></td>';\r\n" +
                    "        tr += '<td class=\"lef\">' + $('#addAssetRelationTypeSelect option:selected').text() + '<input name=\"commentsn' + newRelationCounter + '\" id=\"commentsn' + newRelationCounter + '\" type=\"hidden\" value=\"' + $('<div/>').text($('#addAssetRelationComment').val()).html().replace(/\"/g, '&quot;') + '\"/></td>';\r\n" +
                    "        tr += '<td width=\"20\" align=\"center\" class=\"stippel\" style=\"border-left: 1px dotted #E1E1E1;\">' + (child ? ('<img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top:2px\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/' + $('#addAssetRelationHiddenIcon').val() + '\"/>') : '<img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top:2px\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/hand-point.png\"/>') + '<\\/td>';\r\n" +
                    "        tr += '<td class=\"lef\">' + (child ? ('<a style=\"white-space: normal;\" class=\"popup\" rel=\"' + $('#addAssetRelationParentSelect').val() + '\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("asset.aspx?assetid=' + $('#addAssetRelationParentSelect').val() + '\">' + ($(\"#addAssetRelationParentSelect option:selected\").html().length > 22 ? $(\"#addAssetRelationParentSelect option:selected\").html().substr(0, 20) + \"...\" : $(\"#addAssetRelationParentSelect option:selected\").html()) + '<\\/a>') : 'This asset') + '<\\/td>';\r\n" +
                    "        tr += '<td class=\"lef changeComment editablefield\" title=\"click to alter\">' + $('<div/>').text($('#addAssetRelationComment').val()).html() + '</td>';\r\n" +
                    "        tr += '<td class=\"lef\" style=\"white-space: normal;\"><a class=\"deleteAssetRelation\" href=\"#\" rel=\"n' + (newRelationCounter++) + '\"><img width=\"16\" height=\"16\" alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/delete16.png\"><\\/a><\\/td>';\r\n" +
                    "        tr += '<\\/tr>';\r\n" +
                    "\r\n" +
                    "        $('#assetRelationsTable tbody').append(tr);\r\n" +
                    "\r\n" +
                    "        $('#addAssetRelationChildSelect').val('-1');\r\n" +
                    "        $('#addAssetRelationChildSelect option').each(function() {\r\n" +
                    "            if ($(this).val() != '-1' && $(this).val() != '0') $(this).remove();\r\n" +
                    "        });\r\n" +
                    "        $('#addAssetRelationParentSelect').val('-1');\r\n" +
                    "        $('#addAssetRelationParentSelect option').each(function() {\r\n" +
                    "            if ($(this).val() != '-1' && $(this).val() != '0') $(this).remove();\r\n" +
                    "        });\r\n" +
                    "\r\n" +
                    "        $('#addAssetRelationComment').val('');\r\n" +
                    "\r\n" +
                    "        $('#noAssetRelations').css('display', 'none');\r\n" +
                    "        newRelDatePicker();\r\n" +
                    "    }\r\n" +
                    "            \r\n" +
                    "    $(document).on('click', '#addUserRelationButton', function(ee) {\r\n" +
                    "        ee.preventDefault();\r\n" +
                    "\r\n" +
                    "        if ($('#addUserRelationdate2').val() !== '' && $.datepicker.parseDate('");
            @__w.Write(LS.User.Current().JDateFormat);
            @__w.Write("', $('#addUserRelationdate').val()) > $.datepicker.parseDate('");
            @__w.Write(LS.User.Current().JDateFormat);
            @__w.Write("', $('#addUserRelationdate2').val())) CustomAlert('Please select an end date that is later than the start date.');\r\n" +
                    "        else if ($('#addUserRelationParentSelect').val() === '-1') CustomAlert('Please select a user.');\r\n" +
                    "        else {\r\n" +
                    "            var teller;\r\n" +
                    "            if ($('#userRelationsTable tbody tr:last-child').hasClass('ne')) teller = 1;\r\n" +
                    "            else teller = 0;\r\n" +
                    "\r\n" +
                    "            var date = $(\"#addUserRelationdate\").val();\r\n" +
                    "            if (date === '') date = $.datepicker.formatDate('");
            @__w.Write(LS.User.Current().JDateFormat);
            @__w.Write("', new Date());\r\n" +
                    "\r\n" +
                    "            var date2 = $(\"#addUserRelationdate2\").val();\r\n" +
                    "\r\n" +
                    "            $('#newUserRelations').val($('#newUserRelations').val() + ($('#newUserRelations').val() === '' ? '' : '#' ) + 'n' + newRelationCounter + ';' + $('#addUserRelationParentSelect').val() + ';' + $('#addUserRelationHiddenDomain').val() + ';' + $('#addUserRelationTypeSelect').val() + ';' + date + ';' + date2 + ';' + $('#addUserRelationHiddenType').val());\r\n" +
                    "\r\n" +
                    "            var tr = '<tr ' + (((teller++ % 2) === 0) ? 'class=\"ne\"' : '') + '>';\r\n" +
                    "\r\n" +
                    "            tr += '<td class=\"lef editablefield startdate\" align=\"left\" style=\"white-space: nowrap; \">';\r\n" +
                    "            tr += '<input rel=\"' + newRelationCounter + '\" class=\"startdateinput stylish newstartdateuser\" type=\"text\" value=\"' + date + '\" data-lastval=\"' + date + '\">' + date + '</td>';\r\n" +
                    "\r\n" +
                    "            tr += '<td class=\"lef editablefield enddate\" align=\"left\" style=\"white-space: nowrap; \">';\r\n" +
                    "            tr += '<input rel=\"' + newRelationCounter + '\" class=\"enddateinput stylish newenddateuser\" type=\"text\" value=\"' + date2 + '\" data-lastval=\"' + date2 + '\">' + date2 + '</td>';\r\n" +
                    "\r\n" +
                    "            tr += '<td width=\"20\" align=\"center\" class=\"stippel\"><img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top:2px\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/' + $('#addUserRelationTypeSelect option:selected').data('icon') + '\"/><\\/td>';\r\n" +
                    "            tr += '<td class=\"lef\">' + $('#addUserRelationTypeSelect option:selected').text() + '<input name=\"usercommentsn' + newRelationCounter + '\" id=\"usercommentsn' + newRelationCounter + '\" type=\"hidden\" value=\"' + $('<div/>').text($('#addUserRelationComment').val()).html().replace(/\"/g, '&quot;') + '\"/><\\/td>';\r\n" +
                    "\r\n" +
                    "            tr += '<td width=\"20\" align=\"center\" class=\"stippel\" style=\"border-left: 1px dotted #E1E1E1;\"><img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top:2px\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/';\r\n" +
                    "            switch ($('#addUserRelationHiddenType').val()) {\r\n" +
                    "                case '");
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)1));
            @__w.Write("':\r\n" +
                    "                    tr += 'users.png';\r\n" +
                    "                    break;\r\n" +
                    "                case '");
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)2));
            @__w.Write("':\r\n" +
                    "                    tr += 'ou.gif';\r\n" +
                    "                    break;\r\n" +
                    "                case '");
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)3));
            @__w.Write("':\r\n" +
                    "                    tr += 'user2.png';\r\n" +
                    "                    break;\r\n" +
                    "                case '");
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)4));
            @__w.Write("':\r\n" +
                    "                    tr += 'user.png';\r\n" +
                    "                    break;\r\n" +
                    "            }\r\n" +
                    "            tr += '\"/><\\/td>';\r\n" +
                    "\r\n" +
                    "            tr += '<td class=\"lef\"><div class=\"relationSelectionLink\">';\r\n" +
                    "            switch ($('#addUserRelationHiddenType').val()) {\r\n" +
                    "                case '");
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)1));
            @__w.Write("':\r\n" +
                    "                    if (!($('#addUserRelationHiddenDomain').val() === \"..\" && $('#addUserRelationParentSelect').val() == \"Unauthenticated\")) {\r\n" +
                    "                        tr += '<a class=\"popup\" rel=\"u||' + encodeURIComponent($('#addUserRelationHiddenDomain').val()) + '||' + encodeURIComponent($('#addUserRelationParentSelect').val()) + '\" style=\"white-space: normal; color: #0084B4;\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("user.aspx?username=' + $('#addUserRelationParentSelect').val() + '&amp;userdomain=' + $('#addUserRelationHiddenDomain').val() + '\">' + ($('#addUserRelationParentSelect option:selected').text().length > 22 ? $('#addUserRelationParentSelect option:selected').text().substr(0, 20) + '...' : $('#addUserRelationParentSelect option:selected').text()) + '<\\/a>';\r\n" +
                    "                    } else {\r\n" +
                    "                        tr += '<span>Built-in Admin</span>';\r\n" +
                    "                    }\r\n" +
                    "                    break;\r\n" +
                    "                case '");
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)2));
            @__w.Write("':\r\n                    tr += '<a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Report/report.aspx?det=web50findusersbyOU&title=' + encodeURIComponent($('#addUserRelationParentSelect').val()) + '&@OU=' + encodeURIComponent($('#addUserRelationParentSelect').val()) + '\" title=\"' + $('#addUserRelationParentSelect').val() + '\">' + $('#addUserRelationParentSelect').val() + '<\\/a>';\r\n" +
                    "                    break;\r\n" +
                    "                case '");
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)3));
            @__w.Write("':\r\n                    tr += '<a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Report/report.aspx?det=web50usersbyadgroup&title=' + encodeURIComponent($('#addUserRelationParentSelect option:selected').text()) + '&@id=' + encodeURIComponent($('#addUserRelationParentSelect').val()) + '\" title=\"' + $('#addUserRelationParentSelect option:selected').text() + '\">' + $('#addUserRelationParentSelect option:selected').text() + '<\\/a>';\r\n" +
                    "                    break;\r\n" +
                    "                case '");
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)4));
            @__w.Write("':\r\n" +
                    "                    var fullName = $('#addUserRelationHiddenDomain').val() + '\\\\' + $('#addUserRelationParentSelect').val()\r\n" +
                    "                    tr += '<a class=\"popup\" rel=\"u||' + encodeURIComponent($('#addUserRelationHiddenDomain').val()) + '||' + encodeURIComponent($('#addUserRelationParentSelect').val()) + '\" style=\"white-space: normal; color: #0084B4;\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("user.aspx?username=' + $('#addUserRelationParentSelect').val() + '&amp;userdomain=' + $('#addUserRelationHiddenDomain').val() + '\">' + (fullName.length > 22 ? fullName.substr(0, 20) + '...' : fullName) + '<\\/a>';\r\n" +
                    "                    break;\r\n" +
                    "            }\r\n" +
                    "                \r\n" +
                    "            tr += '<\\/div><\\/td>';\r\n" +
                    "            tr += '<td class=\"lef changeComment editablefield\" title=\"click to alter\">' + $('<div/>').text($('#addUserRelationComment').val()).html() + '</td>';\r\n" +
                    "            tr += '<td class=\"lef\" style=\"white-space: nowrap\"><a style=\"white-space: normal;\" class=\"deleteUserRelation\" href=\"#\" rel=\"n' + (newRelationCounter++) + '\"><img width=\"16\" height=\"16\" alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/delete16.png\"><\\/a><\\/td>';\r\n" +
                    "            tr += '<\\/tr>';\r\n" +
                    "                    \r\n" +
                    "            $('#userRelationsTable tbody').append(tr);\r\n" +
                    "\r\n" +
                    "            $('#addUserRelationParentSelect').val('-1');\r\n" +
                    "            $('#addUserRelationParentSelect option').each(function() {\r\n" +
                    "                if ($(this).val() != '-1' && $(this).val() != '0') $(this).remove();\r\n" +
                    "            });\r\n" +
                    "\r\n" +
                    "            $('#addUserRelationComment').val('');\r\n" +
                    "                    \r\n" +
                    "            $('#noUserRelations').css('display', 'none');\r\n" +
                    "            newRelDatePicker();\r\n" +
                    "        }\r\n" +
                    "    });\r\n" +
                    "\r\n" +
                    "    $(document).on('change', '#addAssetRelationChildSelect', function(ee) {\r\n" +
                    "        if ($('#addAssetRelationChildSelect').val() === '0') {\r\n" +
                    "            $('#addAssetRelationChildSelect').val('-1');\r\n" +
                    "            if ($('#addAssetRelationParentSelect').val() != '-1') {\r\n" +
                    "                alert('There is already a parent asset selected!');\r\n" +
                    "            } else {\r\n" +
                    "                StandardAppendDialog('");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("AssetActions.aspx?action=selectasset&type=relation', 'Select asset', function(data) {\r\n" +
                    "                    var dat = JSON.parse(data);\r\n" +
                    "                    if(dat[0] === '");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["AssetID"]));
            @__w.Write("') {\r\n" +
                    "                        CustomAlert('An asset can\\'t be in a relation with itself', 'Error', 'error');\r\n" +
                    "                    }\r\n" +
                    "                    else {\r\n" +
                    "                        $('#addAssetRelationHiddenIcon').val(dat[2]);\r\n" +
                    "                        $('#addAssetRelationChildSelect').prepend('<option value=\"' + escapeHtml(dat[0]) + '\">' + escapeHtml(dat[1]) + '<\\/option>');\r\n" +
                    "                        $('#addAssetRelationChildSelect').val(dat[0]);$('#addAssetRelationChildSelect').val(dat[0]); // IE9 needs it 2x...\r\n" +
                    "                    }\r\n" +
                    "                }, '900px');\r\n" +
                    "            }\r\n" +
                    "        }\r\n" +
                    "    });\r\n" +
                    "\r\n" +
                    "    $(document).on('change', '#addAssetRelationParentSelect', function(ee) {\r\n" +
                    "        if ($('#addAssetRelationParentSelect').val() === '0') {\r\n" +
                    "            $('#addAssetRelationParentSelect').val('-1');\r\n" +
                    "            if ($('#addAssetRelationChildSelect').val() != '-1') {\r\n" +
                    "                alert('There is already a related asset selected!');\r\n" +
                    "            } else {\r\n" +
                    "                StandardAppendDialog('");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("AssetActions.aspx?action=selectasset&type=relation', 'Select asset', function(data) {\r\n" +
                    "                    var dat = JSON.parse(data);\r\n" +
                    "                    if(dat[0] === '");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["AssetID"]));
            @__w.Write("') {\r\n" +
                    "                        CustomAlert('An asset can\\'t be in a relation with itself', 'Error', 'error');\r\n" +
                    "                    }\r\n" +
                    "                    else {\r\n" +
                    "                        $('#addAssetRelationHiddenIcon').val(dat[2]);\r\n" +
                    "                        $('#addAssetRelationParentSelect').prepend('<option value=\"' + escapeHtml(dat[0]) + '\">' + escapeHtml(dat[1]) + '<\\/option>');\r\n" +
                    "                        $('#addAssetRelationParentSelect').val(dat[0]);$('#addAssetRelationParentSelect').val(dat[0]); // IE9 needs it 2x...\r\n" +
                    "                    }\r\n" +
                    "                },'900px');\r\n" +
                    "            }\r\n" +
                    "        }\r\n" +
                    "    });\r\n" +
                    "\r\n" +
                    "    $(document).on('change', '#addUserRelationParentSelect', function(ee) {\r\n" +
                    "        if ($('#addUserRelationParentSelect').val() === '0') {\r\n" +
                    "            $('#addUserRelationParentSelect').val('-1');\r\n" +
                    "            StandardAppendDialog('");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("AssetActions.aspx?action=selectuser&relations=1', 'Select user, OU or AD group', function(data) {\r\n" +
                    "                var dat = JSON.parse(data);\r\n" +
                    "                $('#addUserRelationHiddenType').val(dat[0]);\r\n" +
                    "                switch (dat[0]) {\r\n" +
                    "                    case '");
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)1));
            @__w.Write("':\r\n" +
                    "                        $('#addUserRelationHiddenDomain').val(dat[3]);\r\n" +
                    "                        $('#addUserRelationParentSelect').prepend('<option value=\"' + escapeHtml(dat[1]) + '\">' + escapeHtml(dat[2]) + '<\\/option>');\r\n" +
                    "                        break;\r\n" +
                    "                    case '");
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)2));
            @__w.Write("':\r\n" +
                    "                        $('#addUserRelationParentSelect').prepend('<option value=\"' + escapeHtml(dat[1]) + '\">' + escapeHtml(dat[1]) + '<\\/option>');\r\n" +
                    "                        break;\r\n" +
                    "                    case '");
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)3));
            @__w.Write("':\r\n" +
                    "                        $('#addUserRelationParentSelect').prepend('<option value=\"' + escapeHtml(dat[1]) + '\">' + escapeHtml(dat[2]) + '<\\/option>');\r\n" +
                    "                        break;\r\n" +
                    "                    case '");
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)4));
            @__w.Write("':\r\n" +
                    "                        $('#addUserRelationHiddenDomain').val(dat[1]);\r\n" +
                    "                        $('#addUserRelationParentSelect').prepend('<option value=\"' + escapeHtml(dat[2]) + '\">' + escapeHtml(dat[1] + '\\\\' + dat[2]) + '<\\/option>');\r\n" +
                    "                        break;\r\n" +
                    "                }\r\n" +
                    "                $('#addUserRelationParentSelect').val($('#addUserRelationParentSelect option:first').val()); $('#addUserRelationParentSelect').val($('#addUserRelationParentSelect option:first').val()); // IE9 needs it 2x...\r\n" +
                    "            });\r\n" +
                    "        }\r\n" +
                    "    });\r\n" +
                    "\r\n" +
                    "    var commentsID = 0;\r\n" +
                    "    $(\".changeComment\").prop(\"title\", \"click to edit\");\r\n" +
                    "   \r\n" +
                    "    $(document).on('click', '.changeComment', function(e) {\r\n" +
                    "        if(commentsID != $(this).next().children('a').attr('rel')) {\r\n" +
                    "            commentsID = $(this).next().children('a').attr('rel');\r\n" +
                    "            $('#tempInput').remove();\r\n" +
                    "            $('#yellowlabel').remove();\r\n" +
                    "            var commentWidth = parseInt($(this).width()) + 2;\r\n" +
                    "            $(this).append('<textarea type=\"text\" id=\"tempInput\" data-relid=\"' + commentsID + '\" style=\"\" rows=\"5\" cols=\"20\">' + $.trim($(this).html()) + '</textarea>');\r\n" +
                    "            $('#tempInput').focus();\r\n" +
                    "            var tmpStr = $('#tempInput').val();\r\n" +
                    "            $('#tempInput').val('');\r\n" +
                    "            $('#tempInput').val(tmpStr);\r\n" +
                    "            $(this).append('<label id=\"yellowlabel\" class=\"tooltip\" style=\"position: fixed; top: ' + ($(this).offset().top - parseInt($(window).scrollTop()) + 100) + 'px; left: ' + ($(this).offset().left - parseInt($('html').scrollLeft())) + 'px;\">Press \\'Enter\\' to insert</label>');\r\n" +
                    "\r\n" +
                    "            $('#tempInput').css('width', commentWidth + 'px');\r\n" +
                    "            $('#tempInput').css(\"position\", \"fixed\");\r\n" +
                    "            $('#tempInput').css(\"top\", ($(this).offset().top - parseInt($(window).scrollTop())) + 'px');\r\n" +
                    "            $('#tempInput').css(\"left\", ($(this).offset().left- parseInt($('html').scrollLeft())) + 'px');     \r\n" +
                    "        }  \r\n" +
                    "    });\r\n" +
                    "\r\n" +
                    "    $(window).scroll(function() {\r\n" +
                    "\r\n" +
                    "        try {\r\n" +
                    "            $('#tempInput').remove();\r\n" +
                    "            $('#yellowlabel').remove();\r\n" +
                    "        } catch(e) {\r\n" +
                    "\r\n" +
                    "        } \r\n" +
                    "               \r\n" +
                    "        commentsID = 0;\r\n" +
                    "    });\r\n" +
                    "\r\n" +
                    "    $(document).on('focusout', '#tempInput', function() {\r\n" +
                    "        try {\r\n" +
                    "            $('#tempInput').remove();\r\n" +
                    "            $('#yellowlabel').remove();\r\n" +
                    "        } catch(e) {\r\n" +
                    "\r\n" +
                    "        } \r\n" +
                    "        commentsID = 0;\r\n" +
                    "    });\r\n" +
                    "            \r\n" +
                    "    $(document).on('keyup', '#tempInput', function(e) {\r\n" +
                    "        if (e.keyCode == 13) {\r\n" +
                    "            e.preventDefault();\r\n" +
                    "            if($(this).parent().parent().parent().parent().attr('id') === 'assetRelationsTable') {\r\n" +
                    "                $('#comments' + $(this).data('relid')).val($('<div/>').text($('#tempInput').val()).html());\r\n" +
                    "            }\r\n" +
                    "            else $('#usercomments' + $(this).data('relid')).val($('<div/>').text($('#tempInput').val()).html());\r\n" +
                    "            $(this).parent().html($('<div/>').text($('#tempInput').val()).html());\r\n" +
                    "        }\r\n" +
                    "        commentsID = 0;\r\n" +
                    "    });\r\n" +
                    "\r\n" +
                    "    $(document).on('click', '#tempInput', function (e) {\r\n" +
                    "        e.stopPropagation();\r\n" +
                    "    });\r\n" +
                    "</script>\r\n\r\n");

            int teller = 0;

            @__w.Write("\r\n<div id=\"relationspacer\"style=\"float:left;\">\r\n" +
                    "    <strong id=\"assetRelationstitle\" style=\"margin-left: 10px;\">\r\n" +
                    "        <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/assetrelation.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" /> Asset Relations\r\n" +
                    "    </strong>\r\n" +
                    "</div>\r\n" +
                    "    <div id=\"assetRelations\" style=\"margin-left: 10px; margin-bottom: 15px; margin-top: -15px; position: relative; height: 205px; margin-top: 5px;\">\r\n" +
                    "        <br class=\"clearfix\"/>\r\n" +
                    "        <table style=\"border-top: 1px solid grey; border-left: 1px solid grey; border-right: 1px solid grey; background-color: white; position: absolute; width: 911px; top: 0px; border-collapse:collapse;\">\r\n" +
                    "            <thead>\r\n" +
                    "                <tr class=\"sml\">\r\n" +
                    "                    <td valign=\"middle\" class=\"tblcell\"><div style=\"width: 14px;\">&nbsp;</div></td>\r\n" +
                    "                    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\"> <div style=\"width: 70px; padding-left: 22px;\">Start Date</div></td>\r\n" +
                    "                    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\"> <div style=\"width: 70px; padding-left: 22px;\">End Date</div></td>\r\n" +
                    "                    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\"> <div style=\"width: 128px; padding-left: 22px;\">Asset</div></td>\r\n" +
                    "                    <td valign=\"middle\" class=\"tblcell\"><div style=\"width: 14px;\">&nbsp;</div></td>\r\n" +
                    "                    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\"><div style=\"width: 128px; padding-left: 21px;\">Type</div></td>\r\n" +
                    "                    <td valign=\"middle\" class=\"tblcell\"><div style=\"width: 14px;\">&nbsp;</div></td>\r\n" +
                    "                    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\"><div style=\"width: 129px; padding-left: 19px;\">Asset</div></td>\r\n" +
                    "                    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\"><div style=\"width: 161px;\">Comments</div></td>\r\n" +
                    "                    <td valign=\"middle\" class=\"tblcell\" width=\"100%\">&nbsp;</td>\r\n" +
                    "                </tr>\r\n" +
                    "            </thead>    \r\n" +
                    "        </table>\r\n" +
                    "                    \r\n" +
                    "        <div class=\"relationDataDiv\" style=\"position: absolute; width: 909px; height: 115px; overflow-y: scroll; border-bottom: 1px solid grey; border-right: 1px solid grey; border-left: 1px solid grey; background-color: white;\">\r\n" +
                    "                        \r\n" +
                    "            <table id=\"assetRelationsTable\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" style=\"width: 693px; margin-top: -20px;\">\r\n" +
                    "                    <thead>\r\n" +
                    "                        <tr class=\"sml\">\r\n" +
                    "                            <td width=\"16\" valign=\"middle\" class=\"tblcellleft\">&nbsp;</td>\r\n" +
                    "                            <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\"> <div style=\"width: 70px; padding-left: 22px;\">Start Date</div></td>\r\n" +
                    "                            <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\"> <div style=\"width: 70px; padding-left: 22px;\">End Date</div></td>\r\n" +
                    "                            <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\"> <div style=\"width: 125px; padding-left: 25px;\">Asset</div></td>\r\n" +
                    "                            <td width=\"16\" valign=\"middle\" class=\"tblcellleft\">&nbsp;</td>\r\n" +
                    "                            <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\"><div style=\"width: 125px; padding-left: 24px;\">Type</div></td>\r\n" +
                    "                            <td width=\"16\" valign=\"middle\" class=\"tblcellleft\">&nbsp;</td>\r\n" +
                    "                            <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\"><div style=\"width: 125px; padding-left: 23px;\">Asset</div></td>\r\n" +
                    "                            <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\"><div style=\"width: 134px;\">Comments</div></td>\r\n" +
                    "                            <td valign=\"middle\" class=\"tblcell\" width=\"100%\">&nbsp;</td>\r\n" +
                    "                        </tr>\r\n" +
                    "                    </thead>\r\n" +
                    "                    <tbody>\r\n" +
                    "                        ");
            if (AssetRelationsChildren.Count == 0 && AssetRelationsParents.Count == 0)
            {
                @__w.Write("\r\n                            <tr id=\"noAssetRelations\" style=\"margin-left:20px\"><td></td><td>No asset relations yet.</td></tr>\r\n                        ");
            }
            else
            {
                foreach (LS.Models.AssetRelation relation in AssetRelationsChildren)
                {
                    @__w.Write("\r\n                                <tr ");
                    if ((teller++ % 2) == 0) {
                        @__w.Write("class=\"ne\" ");
                    }
                    @__w.Write(">\r\n                                    <td><img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top:2px\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/hand-point.png\"/></td>\r\n" +
                            "                                    <td class=\"editablefield startdate\">\r\n" +
                            "                                        <input class=\"startdateinput stylish\" type=\"text\" id=\"startdateasset");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.RelationId));
                    @__w.Write("\" name=\"startdateasset");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.RelationId));
                    @__w.Write("\" value=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.StartDate.HasValue ? relation.StartDate.Value.ToString(LS.User.Current().DateFormat) : ""));
                    @__w.Write("\" />\r\n                                        ");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.StartDate.HasValue ? relation.StartDate.Value.ToString(LS.User.Current().DateFormat) : ""));
                    @__w.Write("\r\n" +
                            "                                    </td>\r\n" +
                            "                                    <td class=\"editablefield enddate\">\r\n" +
                            "                                        <input class=\"enddateinput stylish\" type=\"text\" id=\"enddateasset");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.RelationId));
                    @__w.Write("\" name=\"enddateasset");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.RelationId));
                    @__w.Write("\" value=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.EndDate.HasValue ? relation.EndDate.Value.ToString(LS.User.Current().DateFormat) : ""));
                    @__w.Write("\" />\r\n                                        ");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.EndDate.HasValue ? relation.EndDate.Value.ToString(LS.User.Current().DateFormat) : ""));
                    @__w.Write("\r\n" +
                            "                                    </td>\r\n" +
                            "                                    <td>\r\n" +
                            "                                        This asset\r\n" +
                            "                                        <input id=\"comments");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.RelationId));
                    @__w.Write("\" name=\"comments");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.RelationId));
                    @__w.Write("\" value=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.Comments));
                    @__w.Write("\" type=\"hidden\"/>\r\n" +
                            "                                    </td>\r\n" +
                            "                                    <td width=\"20\" align=\"center\" class=\"stippel\" style=\"border-left: 1px dotted #E1E1E1;\">\r\n" +
                            "                                        <img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top:2px\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/");
                    @__w.Write(relation.Type.RelationTypeIcon16);
                    @__w.Write("\"/>\r\n" +
                            "                                    </td>\r\n" +
                            "                                    <td class=\"lef\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.Type.Name));
                    @__w.Write("</td>\r\n" +
                            "                                    <td width=\"20\" align=\"center\" class=\"stippel\" style=\"border-left: 1px dotted #E1E1E1;\">\r\n" +
                            "                                        <img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top:2px\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/");
                    @__w.Write(relation.IconChild);
                    @__w.Write("\"/>\r\n" +
                            "                                    </td>\r\n" +
                            "                                    <td class=\"lef\">\r\n" +
                            "                                        <a style=\"white-space: normal;\" class=\"popup\" rel=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.ChildAssetId));
                    @__w.Write("\" href=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("asset.aspx?assetid=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.ChildAssetId));
                    @__w.Write("\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.ChildAssetName.Length > 22 ? relation.ChildAssetName.Substring(0, 20) + "..." : relation.ChildAssetName));
                    @__w.Write("</a>\r\n" +
                            "                                    </td>\r\n" +
                            "                                    <td class=\"lef changeComment editablefield\" title=\"click to alter\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.Comments));
                    @__w.Write("</td>\r\n" +
                            "                                    <td class=\"lef\" style=\"white-space: nowrap\">\r\n" +
                            "                                        <a style=\"white-space: normal;\" class=\"deleteAssetRelation\" href=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.RelationId));
                    @__w.Write("\" rel=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.RelationId));
                    @__w.Write("\">\r\n                                            <img width=\"16\" height=\"16\" alt=\"\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/delete16.png\">\r\n" +
                            "                                        </a>\r\n" +
                            "                                    </td>\r\n" +
                            "                                </tr>\r\n" +
                            "     \r\n" +
                            "                                ");
                }
                foreach (LS.Models.AssetRelation relation in AssetRelationsParents)
                {
                    @__w.Write("\r\n                                <tr ");
                    if ((teller++ % 2) == 0) {
                        @__w.Write("class=\"ne\" ");
                    }
                    @__w.Write(">\r\n" +
                            "                                    <td width=\"20\" align=\"center\" class=\"stippel\">\r\n" +
                            "                                        <img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top:2px\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/hand-point.png\"/>\r\n" +
                            "                                    </td>\r\n" +
                            "                                    <td class=\"editablefield startdate\">\r\n" +
                            "                                        <input class=\"startdateinput stylish\" type=\"text\" id=\"startdateasset");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.RelationId));
                    @__w.Write("\" name=\"startdateasset");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.RelationId));
                    @__w.Write("\" value=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.StartDate.HasValue ? relation.StartDate.Value.ToString(LS.User.Current().DateFormat) : ""));
                    @__w.Write("\" />\r\n                                        ");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.StartDate.HasValue ? relation.StartDate.Value.ToString(LS.User.Current().DateFormat) : ""));
                    @__w.Write("\r\n" +
                            "                                    </td>\r\n" +
                            "                                    <td class=\"editablefield enddate\">\r\n" +
                            "                                        <input class=\"enddateinput stylish\" type=\"text\" id=\"enddateasset");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.RelationId));
                    @__w.Write("\" name=\"enddateasset");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.RelationId));
                    @__w.Write("\" value=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.EndDate.HasValue ? relation.EndDate.Value.ToString(LS.User.Current().DateFormat) : ""));
                    @__w.Write("\" />\r\n                                        ");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.EndDate.HasValue ? relation.EndDate.Value.ToString(LS.User.Current().DateFormat) : ""));
                    @__w.Write("\r\n" +
                            "                                    </td>      \r\n" +
                            "                                    <td class=\"lef\">\r\n" +
                            "                                        This asset\r\n" +
                            "                                        <input id=\"comments");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.RelationId));
                    @__w.Write("\" name=\"comments");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.RelationId));
                    @__w.Write("\" value=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.Comments));
                    @__w.Write("\" type=\"hidden\"/>\r\n" +
                            "                                    </td>\r\n" +
                            "                                    <td width=\"20\" align=\"center\" class=\"stippel\" style=\"border-left: 1px dotted #E1E1E1;\">\r\n" +
                            "                                        <img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top:2px\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/");
                    @__w.Write(relation.Type.RelationTypeIcon16);
                    @__w.Write("\"/>\r\n" +
                            "                                    </td>\r\n" +
                            "                                    <td class=\"lef\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.Type.Name));
                    @__w.Write("</td>\r\n" +
                            "                                    <td width=\"20\" align=\"center\" class=\"stippel\" style=\"border-left: 1px dotted #E1E1E1;\">\r\n" +
                            "                                        <img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top:2px\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/");
                    @__w.Write(relation.IconParent);
                    @__w.Write("\"/>\r\n" +
                            "                                    </td>\r\n" +
                            "                                    <td class=\"lef\">\r\n" +
                            "                                        <a style=\"white-space: normal;\" class=\"popup\" rel=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.ParentAssetId));
                    @__w.Write("\" href=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("asset.aspx?assetid=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.ParentAssetId));
                    @__w.Write("\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.ParentAssetName.Length > 22 ? relation.ParentAssetName.Substring(0, 20) + "..." : relation.ParentAssetName));
                    @__w.Write("</a>\r\n" +
                            "                                    </td>\r\n" +
                            "                                    <td class=\"lef changeComment editablefield\" title=\"click to alter\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.Comments));
                    @__w.Write("</td>\r\n" +
                            "                                    <td class=\"lef\" style=\"white-space: nowrap\">\r\n" +
                            "                                        <a class=\"deleteAssetRelation\" href=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.RelationId));
                    @__w.Write("\" rel=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.RelationId));
                    @__w.Write("\">\r\n                                            <img width=\"16\" height=\"16\" alt=\"\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/delete16.png\">\r\n" +
                            "                                        </a>\r\n" +
                            "                                    </td>\r\n" +
                            "                                </tr>\r\n" +
                            "                                ");
                }
            }
            @__w.Write("\r\n" +
                    "                </tbody>\r\n" +
                    "            </table> \r\n" +
                    "        </div>\r\n" +
                    "\r\n" +
                    "        <div style=\"position: absolute; top: 140px; width: 912px;\">\r\n" +
                    "            <div id=\"addAssetRelation\" style=\"margin-top: 5px;\">\r\n" +
                    "                           \r\n" +
                    "                <input id=\"addAssetRelationStartDate\" class=\"datepicker stylish\" type=\"text\" style=\" font-size: 12px; width: 92px; margin-left: 16px; vertical-align: top;\"/>\r\n" +
                    "                <input id=\"addAssetRelationEndDate\" class=\"datepicker stylish\" type=\"text\" style=\" font-size: 12px; width: 92px; margin-left: 7px; vertical-align: top;\"/>\r\n" +
                    "                <select id=\"addAssetRelationChildSelect\" style=\"font-size: 12px; width: 156px; margin-left: 5px; vertical-align: top;\" class=\"stylish\">\r\n" +
                    "                    <option value=\"-1\">This asset</option>\r\n" +
                    "                    <option value=\"0\">Select asset...</option>\r\n" +
                    "                </select>\r\n" +
                    "                <select id=\"addAssetRelationTypeSelect\" style=\"font-size: 12px; width: 156px; margin-left: 16px; vertical-align: top;\" class=\"stylish\">\r\n" +
                    "                    ");
            foreach (LS.Models.AssetRelationType parent in AssetRelationTypes)
            {
                @__w.Write("\r\n                        <option value=\"");
                @__w.Write(parent.RelationTypeId);
                @__w.Write("\" data-icon=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(parent.RelationTypeIcon16));
                @__w.Write("\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(parent.Name));
                @__w.Write("</option>\r\n                    ");
            }
            @__w.Write(" \r\n" +
                    "                </select>\r\n" +
                    "                <select id=\"addAssetRelationParentSelect\" style=\"margin-left: 18px; font-size: 12px; width: 150px; vertical-align: top;\" class=\"stylish\">\r\n" +
                    "                    <option value=\"-1\">This asset</option>\r\n" +
                    "                    <option value=\"0\">Select asset...</option>\r\n" +
                    "                </select>\r\n" +
                    "                <textarea rows=\"4\" cols=\"13\" id=\"addAssetRelationComment\" class=\"stylish\" style=\"margin-left: 10px; width: 110px;\"></textarea>\r\n" +
                    "                <input id=\"addAssetRelationHiddenIcon\" type=\"hidden\" />\r\n" +
                    "                <a id=\"addAssetRelationButton\" class=\"btn\" href=\"#\" style=\"float: right; *margin-top:-22px;\">Add</a>\r\n" +
                    "            </div>\r\n" +
                    "                   \r\n" +
                    "            <input id=\"newAssetRelations\" name=\"newAssetRelations\" type=\"hidden\"/>\r\n" +
                    "            <input id=\"removeAssetRelations\" name=\"removeAssetRelations\" type=\"hidden\"/>\r\n" +
                    "        </div>\r\n" +
                    "    </div>\r\n" +
                    "                \r\n" +
                    "    <strong style=\"margin-left: 10px;\">\r\n" +
                    "        <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/assetuserrelation.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" /> User / OU / AD group Relations\r\n" +
                    "    </strong>\r\n" +
                    "\r\n" +
                    "    <div id=\"userRelations\" style=\"margin-left: 10px; margin-bottom: 15px; position: relative; height: 215px; margin-top: 5px;\">\r\n" +
                    "                \r\n" +
                    "        <table style=\"border-top: 1px solid grey; border-left: 1px solid grey; border-right: 1px solid grey; background-color: white; position: absolute; width: 911px; top: 0px; border-collapse:collapse;\">\r\n" +
                    "            <thead>\r\n" +
                    "                <tr class=\"sml\">\r\n" +
                    "                    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\"><div style=\"width: 70px; padding-left: 25px;\">Start Date</div></td>\r\n" +
                    "                    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\"><div style=\"width: 70px; padding-left: 25px;\">End Date</div></td>\r\n" +
                    "                    <td valign=\"middle\" class=\"tblcell\"><div style=\"width: 14px;\">&nbsp;</div></td>\r\n" +
                    "                    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\"><div style=\"width: 128px; padding-left: 25px;\">Type</div></td>\r\n" +
                    "                    <td valign=\"middle\" class=\"tblcell\"><div style=\"width: 14px;\">&nbsp;</div></td>\r\n" +
                    "                    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\"><div style=\"width: 129px; padding-left: 25px;\">User / OU / AD group</div></td>\r\n" +
                    "                    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\"><div style=\"width: 295px;\">Comments</div></td>\r\n" +
                    "                    <td valign=\"middle\" class=\"tblcell\" width=\"100%\">&nbsp;</td>\r\n" +
                    "                </tr>\r\n" +
                    "            </thead>    \r\n" +
                    "        </table>\r\n" +
                    "\r\n" +
                    "        <div class=\"relationDataDiv\" style=\"position: absolute; width: 909px; height: 115px; overflow-y: scroll; border-bottom: 1px solid grey; border-right: 1px solid grey; border-left: 1px solid grey; background-color: white;\">\r\n" +
                    "\r\n" +
                    "            <table id=\"userRelationsTable\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" style=\"width: 892px; margin-top: -20px;\">\r\n" +
                    "                    <thead>\r\n" +
                    "                        <tr class=\"sml\">\r\n" +
                    "                            <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\"><div style=\"width: 70px; padding-left: 25px;\">Start Date</div></td>\r\n" +
                    "                            <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\"><div style=\"width: 70px; padding-left: 25px;\">End Date</div></td>\r\n" +
                    "                            <td width=\"16\" valign=\"middle\" class=\"tblcellleft\">&nbsp;</td>\r\n" +
                    "                            <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\"><div style=\"width: 128px; padding-left: 25px;\">Type</div></td>\r\n" +
                    "                            <td width=\"16\" valign=\"middle\" class=\"tblcellleft\">&nbsp;</td>\r\n" +
                    "                            <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\"><div style=\"width: 129px; padding-left: 25px;\">User / OU / AD group</div></td>\r\n" +
                    "                            <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\"><div style=\"width: 271px; padding-left: 25px;\">Comments</div></td>\r\n" +
                    "                            <td valign=\"middle\" class=\"tblcell\" width=\"100%\">&nbsp;</td>\r\n" +
                    "                        </tr>\r\n" +
                    "                    </thead>\r\n" +
                    "                    <tbody>\r\n" +
                    "                        ");
            if (UserRelations.Count == 0)
            {
                @__w.Write("\r\n                            <tr id=\"noUserRelations\" style=\"margin-left:20px\"><td></td><td></td><td></td><td>No user / OU relations yet.</td></tr>\r\n                        ");
            }
            else
            {
                foreach (LS.Models.AssetUserRelation relation in UserRelations)
                {
                    @__w.Write("\r\n      \r\n                                <tr ");
                    if ((teller++ % 2) == 0) {
                        @__w.Write("class=\"ne\" ");
                    }
                    @__w.Write(">    \r\n" +
                            "                                    <td align=\"left\" class=\"lef editablefield startdate\" style=\"white-space: nowrap; \">\r\n" +
                            "                                        <input class=\"startdateinput stylish\" type=\"text\" id=\"startdate");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.RelationId));
                    @__w.Write("\" name=\"startdate");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.RelationId));
                    @__w.Write("\" value=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.StartDate.HasValue ? relation.StartDate.Value.ToString(LS.User.Current().DateFormat) : ""));
                    @__w.Write("\" />\r\n                                        ");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.StartDate.HasValue ? relation.StartDate.Value.ToString(LS.User.Current().DateFormat) : ""));
                    @__w.Write("\r\n" +
                            "                                    </td>\r\n" +
                            "                                    <td align=\"left\" class=\"lef editablefield enddate\" style=\"white-space: nowrap; \">\r\n" +
                            "                                        <input class=\"enddateinput stylish\" type=\"text\" id=\"enddate");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.RelationId));
                    @__w.Write("\" name=\"enddate");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.RelationId));
                    @__w.Write("\" value=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.EndDate.HasValue ? relation.EndDate.Value.ToString(LS.User.Current().DateFormat) : ""));
                    @__w.Write("\" />\r\n                                        ");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.EndDate.HasValue ? relation.EndDate.Value.ToString(LS.User.Current().DateFormat) : ""));
                    @__w.Write("\r\n" +
                            "                                    </td>\r\n" +
                            "                                    <td width=\"20\" align=\"center\" class=\"stippel\"><img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top:2px\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/");
                    @__w.Write(relation.Type.RelationTypeIcon16);
                    @__w.Write("\"/></td>   \r\n" +
                            "                                    <td class=\"lef\">\r\n" +
                            "                                        ");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.Type.Name));
                    @__w.Write("\r\n                                        <input id=\"usercomments");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.RelationId));
                    @__w.Write("\" name=\"usercomments");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.RelationId));
                    @__w.Write("\" value=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.Comments));
                    @__w.Write("\" type=\"hidden\"/>\r\n" +
                            "                                    </td>\r\n" +
                            "                                    ");
                    if (!String.IsNullOrEmpty(relation.Ou))
                    {
                        @__w.Write("\r\n" +
                                "                                        <td width=\"20\" align=\"center\" class=\"stippel\" style=\"border-left: 1px dotted #E1E1E1;\">\r\n" +
                                "                                            <img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top: 2px\" src=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("images/ou.gif\" />\r\n" +
                                "                                        </td>\r\n" +
                                "                                        <td class=\"lef\" style=\"white-space: nowrap;\">\r\n" +
                                "                                            <div class=\"relationSelectionLink\">\r\n" +
                                "                                                <a href=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("Report/report.aspx?det=web50findusersbyOU&title=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(relation.Ou));
                        @__w.Write("&@OU=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(relation.Ou));
                        @__w.Write("\" title=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.Ou));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.Ou));
                        @__w.Write("</a>\r\n" +
                                "                                            </div>\r\n" +
                                "                                        </td>\r\n" +
                                "                                    ");
                    }
                    else if (relation.AdObjectId.HasValue)
                    {
                        @__w.Write("\r\n" +
                                "                                        <td width=\"20\" align=\"center\" class=\"stippel\" style=\"border-left: 1px dotted #E1E1E1;\">\r\n" +
                                "                                            <img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top: 2px\" src=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("images/user2.png\" />\r\n" +
                                "                                        </td>\r\n" +
                                "                                        <td class=\"lef\" style=\"white-space: nowrap;\">\r\n" +
                                "                                            <div class=\"relationSelectionLink\">\r\n" +
                                "                                                <a href=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("Report/report.aspx?det=web50usersbyadgroup&title=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(relation.AdGroupName));
                        @__w.Write("&@id=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.AdObjectId));
                        @__w.Write("\" title=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.AdGroupName));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.AdGroupName));
                        @__w.Write("</a>\r\n" +
                                "                                            </div>\r\n" +
                                "                                        </td>\r\n" +
                                "                                    ");
                    }
                    else if (relation.IsLocalUser)
                    {
                        @__w.Write("\r\n" +
                                "                                        <td width=\"20\" align=\"center\" class=\"stippel\" style=\"border-left: 1px dotted #E1E1E1;\">\r\n" +
                                "                                            <img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top: 2px\" src=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("images/user.png\" />\r\n" +
                                "                                        </td>\r\n" +
                                "                                        <td class=\"lef\" style=\"white-space: nowrap;\">\r\n" +
                                "                                            <div class=\"relationSelectionLink\">\r\n" +
                                "                                                ");
                        string localUserName = String.Format("{0}/{1}", relation.Userdomain, relation.Username);
                        @__w.Write("\r\n                                                <a style=\"color: #0084B4;\" class=\"popup\" rel=\"u||");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(relation.Userdomain));
                        @__w.Write("||");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(relation.Username));
                        @__w.Write("\" href=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("user.aspx?username=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.Username));
                        @__w.Write("&amp;userdomain=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.Userdomain));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(localUserName.Length > 22 ? localUserName.Substring(0, 20) + "..." : localUserName));
                        @__w.Write("</a>\r\n" +
                                "                                            </div>\r\n" +
                                "                                        </td>\r\n" +
                                "                                    ");
                    }
                    else
                    {
                        @__w.Write("\r\n                                        <td width=\"20\" align=\"center\" class=\"stippel\" style=\"border-left: 1px dotted #E1E1E1;\"><img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top:2px\" src=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("images/users.png\"/></td>\r\n" +
                                "                                        <td class=\"lef\">\r\n" +
                                "                                            <div class=\"relationSelectionLink\">\r\n" +
                                "                                            ");
                        if (!(relation.Userdomain == ".." && relation.Username == "Unauthenticated"))
                        {
                            @__w.Write("\r\n                                                <a style=\"color: #0084B4;\" class=\"popup\" rel=\"u||");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(relation.Userdomain));
                            @__w.Write("||");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(relation.Username));
                            @__w.Write("\" href=\"");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("user.aspx?username=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.Username));
                            @__w.Write("&amp;userdomain=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.Userdomain));
                            @__w.Write("\">");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.User != null ? relation.User.Length > 22 ? relation.User.Substring(0, 20) + "..." : relation.User : String.Empty));
                            @__w.Write("</a>\r\n                                            ");
                        }
                        else
                        {
                            @__w.Write("\r\n                                                <span>Built-in Admin</span>\r\n                                            ");
                        }
                        @__w.Write("\r\n" +
                                "                                            </div>\r\n" +
                                "                                        </td>\r\n" +
                                "                                    ");
                    }
                    @__w.Write("\r\n" +
                            "                                    <td class=\"lef changeComment editablefield\" title=\"click to alter\">\r\n" +
                            "                                       ");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.Comments));
                    @__w.Write("\r\n" +
                            "                                    </td>\r\n" +
                            "                                    <td class=\"lef\" style=\"white-space: nowrap\"><a class=\"deleteUserRelation\" href=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.RelationId));
                    @__w.Write("\" rel=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(relation.RelationId));
                    @__w.Write("\"><img width=\"16\" height=\"16\" alt=\"\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/delete16.png\"></a></td>\r\n" +
                            "                                </tr>  \r\n" +
                            "                                ");
                }
            }
            @__w.Write("\r\n" +
                    "                </tbody>\r\n" +
                    "            </table>\r\n" +
                    "        </div>\r\n" +
                    "                   \r\n" +
                    "        <div style=\"position: absolute; top: 140px; width: 912px;\">\r\n" +
                    "            <div id=\"addUserRelation\" style=\"margin-top: 5px;\">\r\n" +
                    "\r\n" +
                    "                <input id=\"addUserRelationdate\" class=\"datepicker stylish\" type=\"text\" value=\"\" style=\" font-size: 12px; width: 92px; margin-left: 2px; vertical-align: top;\"/>\r\n" +
                    "                <input id=\"addUserRelationdate2\" class=\"datepicker stylish\" type=\"text\" value=\"\" style=\" font-size: 12px; width: 92px; margin-left: 7px; vertical-align: top;\"/>\r\n" +
                    "                <select id=\"addUserRelationTypeSelect\" style=\"width: 156px; margin-left: 23px; font-size: 12px; vertical-align: top;\" class=\"stylish\">\r\n" +
                    "                    ");
            foreach (LS.Models.AssetRelationType parent in AssetRelationTypes)
            {
                @__w.Write("\r\n                        <option value=\"");
                @__w.Write(parent.RelationTypeId);
                @__w.Write("\" data-icon=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(parent.RelationTypeIcon16));
                @__w.Write("\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(parent.Name));
                @__w.Write("</option>\r\n                    ");
            }
            @__w.Write(" \r\n" +
                    "                </select>\r\n" +
                    "                <select id=\"addUserRelationParentSelect\" style=\"width: 150px; font-size: 12px; margin-left: 23px; vertical-align: top;\" class=\"stylish\">\r\n" +
                    "                    <option value=\"-1\">None selected</option>\r\n" +
                    "                    <option value=\"0\">Select user, OU or AD group...</option>\r\n" +
                    "                </select>\r\n" +
                    "                <textarea rows=\"4\" cols=\"35\" id=\"addUserRelationComment\" class=\"stylish\"style=\"margin-left: 10px; width: 276px;\"></textarea>\r\n" +
                    "                <input id=\"addUserRelationHiddenType\" type=\"hidden\" />\r\n" +
                    "                <input id=\"addUserRelationHiddenDomain\" type=\"hidden\" />\r\n" +
                    "                <a id=\"addUserRelationButton\" class=\"btn\" href=\"#\" style=\"float: right; *margin-top:-22px;\">Add</a>\r\n" +
                    "            </div>\r\n" +
                    "                   \r\n" +
                    "            <input id=\"newUserRelations\" name=\"newUserRelations\" type=\"hidden\"/>\r\n" +
                    "            <input id=\"removeUserRelations\" name=\"removeUserRelations\" type=\"hidden\"/>\r\n" +
                    "        </div>\r\n" +
                    "    </div>");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(asset_relations_editrelations_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 122325064;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
