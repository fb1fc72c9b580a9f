<%@ Page Language="C#" MasterPageFile="~/asset.master" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" Title=""
    Inherits="location" %>
<asp:Content ContentPlaceHolderID="assethead" runat="Server">
    <%LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Access); %>
    <meta http-equiv="X-UA-Compatible" content="IE=EmulateIE7" />
    <style type="text/css">
         <% if (LS.User.Current().IsInRole(LS.Enums.Permission.Settings)) { %>
            .draggable:hover, .draggable a:hover, .draggable img:hover
            {
                cursor: move;   
            }
         <% } %>
        .delmapasset {
            float: right;
            margin-left: 3px;
            cursor: pointer;
        }
        .delmapasset img:hover {
            cursor: pointer !important;
        }
        #frfileupload iframe {
            border: none;
            width: 100%;
            height: 130px;
            overflow: hidden;  
            border:0;
            width: 100%;
            height: 100%; 
        }

        .dragimg {
            vertical-align: middle;
        }
    </style>
    <script type="text/javascript">
        var mapscrolling = false;
        var keypressed = false;
        var locationfill = false;
        var addedassets = new Array();
        var addednr = 0;
        var savetimeout;
        var scale = 1;
        function htmlEncode(value) {
            return String(value == null ? '' : value).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;').replace(/"/g, '&quot;').replace(/'/g, '&#39;');
        }

        function showerrors()
        {
	        $('#errorbox').css("visibility", "visible");
	        $('#errorbox').css("height", "auto");
        }
     
         $(document).ready(function () {
             
            <% if (Request["print"] != null && Request["print"] == "1") { %>
                var temp = $('#map').clone();
                $('body').html(temp);
            <% } %>

            for(var i = 1; i < 6; i++) {
                $('#relationsNewHeader td:nth-child(' + i + ')').css('width', $('#userRelationsTable tr:nth-child(2) td:nth-child(' + i + ')').width() + 'px');
            }
         
            $(window).resize(function() {
                for(var i = 1; i < 6; i++) {
                    $('#relationsNewHeader td:nth-child(' + i + ')').css('width', $('#userRelationsTable tr:nth-child(2) td:nth-child(' + i + ')').width() + 'px');
                }
            });
         
            
            <% if (relationoffset != "0;0") { %>
                setAllPins();
                $(window).scrollLeft('<%= HttpUtility.HtmlEncode(relationoffset.Split(';')[0]) %>' - 175);
                $(window).scrollTop('<%= HttpUtility.HtmlEncode(relationoffset.Split(';')[1]) %>' - 100);
            <% } %>
             
            $("#frfileupload iframe").attr("src", '<%=LS.General.PathPrefix()%>AssetActions.aspx?action=imgupload&assetid=<%=((assetmaster)Master).location.Rows[0]["AssetID"]%>');
            $("#frfileupload").dialog({
                autoOpen: false,
                title: "Upload image",
                width: "440px",
                close: function (event, ui) { UploadImg(event, ui); },
                modal: true,
                draggable: false,
                buttons: {
                    "Ok": function () {
                        //access iframe trick
                        $('#frfileupload iframe').contents().find('#btnOKimg').click();
                        $('#frfileupload iframe').contents().find('#loading').css("visibility", "visible");

                    },
                    "Cancel": function () {
                        $(this).dialog("close");
                    }
                }
            });
            
            $(document).off('click', '#imgUpload');
            $(document).on('click', '#imgUpload', function (event) {
                event.preventDefault();
                $('#frfileupload iframe').contents().find('#btnOKimg').css("display", "none");
                $("#frfileupload").dialog('open');
            });

            $(window).trigger('resize');
        });
        
        //IE contains fix
        jQuery.expr[':'].Contains = function (a, i, m) {
            return (a.textContent || a.innerText || "").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;
        };

        var shownames = true;
        // code for location
        $(document).on('click', '#showallnames', function (e) {
            e.preventDefault();
            if(shownames) {
                $('#map .draggable span, #map .draggable div').addClass('hiddenpin');
                $('#map .draggable').css('width', '18px');
                $('#map .draggable .delmapasset').hide();
                $(this).parent().prev().find('img').attr('src', '<%=LS.General.PathPrefix()%>images/eye.png');
                shownames = false;
            }
            else {
                $('#map .draggable span, #map .draggable div').removeClass('hiddenpin');
                $('#map .draggable .delmapasset').show();
                setAllPins();
                $(this).parent().prev().find('img').attr('src', '<%=LS.General.PathPrefix()%>images/eye-red.png');
                shownames = true;
            }
        });

        $(document).on('click', '#map .draggable .dragimg', function () {
            if (!$(this).parent().find('span').hasClass('hiddenpin')) {
                $(this).parent().find('span, div').addClass('hiddenpin');
                $(this).parent().css('width', '18px');
                $(this).parent().find('.delmapasset').hide();
            }
            else {
                $(this).parent().find('span, div').removeClass('hiddenpin');
                $(this).parent().find('.delmapasset').show();
                setSinglePin($(this).parent());
            }
        });
        
        function setDraggable() {
            $(document).on('mouseover', '#map .draggable', function() {
                $(this).draggable({
                    zIndex:10000,
                    start: function (event, ui) {
                        $('#map a').removeClass('popup');
                        $(this).css('border', '');
                    
                        // remove existing hover 
                        $('#load').hide();
                        $(this).addClass('draggedAsset');
                    },
                    drag: function(evt,ui) {
                        // zoom fix
                        if($.browser.chrome) {
                            var changeLeft = ui.position.left - ui.originalPosition.left; // find change in left
                            ui.position.left = ui.originalPosition.left + changeLeft / (( scale)); // adjust new left by our zoomScale
                            var changeTop = ui.position.top - ui.originalPosition.top; // find change in top
                            ui.position.top = ui.originalPosition.top + changeTop / scale; // adjust new top by our zoomScale
                        }
                        else {
                            var zoom = $("#map").attr('data-zoom');
                            ui.position.left = ui.position.left / (( zoom)); 
                            ui.position.top = ui.position.top / zoom; 
                        }

                        // don't let draggable to get outside of the canvas
                        if (ui.position.left < 0) 
                            ui.position.left = 0;
                        if (ui.position.left + 16 > $('#headimg').width()) {
                            ui.position.left = $('#headimg').width() - 16;
                        }   
                        if (ui.position.top < 0)
                            ui.position.top = 0;
                        if (ui.position.top + $(this).height() > $('#headimg').height())
                            ui.position.top = $('#headimg').height() - $(this).height();
                    
                    },
                    stop: function (event, ui) {
                        ui.helper.attr('data-left', ui.position.left);
                        ui.helper.attr('data-top', ui.position.top);
                        $('#map a').not('.delmapasset').addClass('popup');
                        $(this).removeClass('draggedAsset');
                        if($('#savemap').parent().parent().css('display') == 'none') {
                            $('#savemap').parent().parent().show();
                            highlightSave();
                        }
                        window.onbeforeunload = function() {
                            return "Continue without saving?";
                        };
                    }
                });
            });
        }
        
        $(document).on('click', '#resetassets', function(e) {
            e.preventDefault();
            $("#slider-range").slider("value", $("#slider-range").slider("option", "start") );
            imgpercent = 100;
            $('#map').css({ 'zoom': '100%', '-moz-transform': 'scale(1)' });
            $('#sliderdata').html('100%');
            scale = 1;
            
            if($.browser.firefox == true) $('#map').css({'margin-top': '0px', 'margin-left': '0px'});
            
            $('#map .draggable span').css('display', null);
            $('.delmapasset').css('display', null);
            
            var currentheight = $(window).scrollTop() + 5;
            var currentwidth = $(window).scrollLeft() + 5;
            var widests = 0;
            
            $('.assetpin').each(function() {
                $(this).css({ 'left': currentwidth + 'px', 'top': currentheight + 'px', 'border': 'dashed 1px #f11', 'width': $(this).find('span').width() + 40 + 'px', 'width': $(this).find('span').width() + 40 + 'px' });
                $(this).attr('data-left', currentwidth);
                $(this).attr('data-top', currentheight);
                currentheight += 30 + parseInt($(this).find('div').length) * 16;
                if(widests < $(this).width() + currentwidth) widests = $(this).width() + currentwidth;
                if(currentheight > $('#headimg').height() - 25) {
                    currentheight = 5;
                    currentwidth += widests + 5;
                }
            });
            setAllPins();
            setDraggable();
            if($('#savemap').parent().parent().css('display') == 'none') {
                $('#savemap').parent().parent().show();
                highlightSave();
            }
            window.onbeforeunload = function() {
                return "Continue without saving?";
            };
        });
        
        $(document).on('click', '#addassets', function(e) {
            e.preventDefault();
            StandardAppendDialog('<%=LS.General.PathPrefix()%>AssetActions.aspx?action=selectasset&multiple=1&type=location', 'Add assets', function (data) {
                var obj = jQuery.parseJSON(data);
                var assets = new Array();
                var allok = true;
                var err = 'Some of these assets have already been added.';
                for(var i = 0; i < obj.AddedRows.length; i++) {
                    for(var j = 0; j < addedassets.length; j++) {
                        if(addedassets[j][0] == obj.AddedRows[i][0]) {
                            allok = false;
                            break;
                        }
                    }
                    <% if (Request["new"] != "1") { %> 
                        if(obj.AddedRows[i][0] == '<%= HttpUtility.HtmlEncode(((assetmaster)Master).location.Rows[0]["AssetID"]) %>') {err = 'Assets cannot be placed on itself.'; allok = false; break;} 
                    <% } %>
                    if(!allok) break;
                    assets.push(obj.AddedRows[i][0]);
                }   
                if(allok) {
                    var currentheight = $(window).scrollTop() + 55;
                    var currentwidth = $(window).scrollLeft() + 5;
                    var widests = 50;
                    for(var i = 0; i < obj.AddedRows.length; i++) {
                        if($('.assetpin').length < 30) {
                            while(collisionDetection(currentwidth, currentheight)) {
                                currentheight += 5;
                                if(currentheight > 450 || currentheight > $('#headimg').height() - 25) {
                                    currentheight = 5;
                                    currentwidth += widests + 20;
                                }
                            }
                        }
                        addednr--;
                        
                        var childhtml = '<div data-left="' + (currentwidth - parseInt($('#headimg').css('left') === 'auto' ? '0' : $('#headimg').css('left'))) + '" data-top="' + (currentheight - parseInt($('#headimg').css('top') == 'auto' ? '0' : $('#headimg').css('top'))) + '" style="position: absolute; left: ' + currentwidth + 'px; top: ' + currentheight + 'px; border: dashed 1px #f11;white-space: nowrap" class="ui-widget-content draggable stippel ui-draggable assetpin" data-relation="' + addednr + '" title="' + htmlEncode(obj.AddedRows[i][1]) + '"><img class="dragimg" src="<%=LS.General.PathPrefix()%>images/' + htmlEncode(obj.AddedRows[i][2]) + '" width="16" height="16"/><span><a class="popup" style="display:inline-block" href="<%=LS.General.PathPrefix()%>asset.aspx?AssetID=' + htmlEncode(obj.AddedRows[i][0]) + '" rel="' + htmlEncode(obj.AddedRows[i][0]) + '">' + htmlEncode(obj.AddedRows[i][1]) + '</a><a href="#" title="delete" class="delmapasset" style="display:inline-block"><img alt="del" src="<%=LS.General.PathPrefix()%>images/delete.png" width="10" height="10"/></a></span>';
                        if(obj.AddedRows[i][3] != "" && obj.AddedRows[i][4] != "")
                        {
                            childhtml += '<div class="lastlogon" style="margin-top: 2px;"><img src="<%=LS.General.PathPrefix()%>thumbnail.aspx?user=' + htmlEncode(obj.AddedRows[i][3]) + '&domain=' + htmlEncode(obj.AddedRows[i][4]) + '&size=16' + htmlEncode(obj.AddedRows[i][7]) + '" alt="" width="16" height="16" style="border-radius: 2px;"/>';
                            if(!(obj.AddedRows[i][4] === ".." && obj.AddedRows[i][3] === "Unauthenticated")){
                                childhtml += '<a href="<%=LS.General.PathPrefix()%>user.aspx?username=' + htmlEncode(obj.AddedRows[i][3]) + '&userdomain=' + htmlEncode(obj.AddedRows[i][4]) + '" class="popup" rel="u||' + htmlEncode(obj.AddedRows[i][4]) + '||' + htmlEncode(obj.AddedRows[i][3]) + '">' + htmlEncode(obj.AddedRows[i][5]) + '</a>';
                            }else{
                                childhtml += '<span>Built-in Admin</span>';
                            }
                            childhtml += '</div>';
                        }
                        if(obj.AddedRows[i][6] != "") {
                            var rows = obj.AddedRows[i][6].split('|||||');
                            for(var j = 0; j < rows.length; j++) {
                                childhtml += '<div class="locrelation" style="margin-top: 2px;"><img src="<%=LS.General.PathPrefix()%>thumbnail.aspx?user=' + htmlEncode(rows[j].split('|||')[0]) + '&domain=' + htmlEncode(rows[j].split('|||')[1]) + '&size=16' + htmlEncode(rows[j].split('|||')[3]) + '" alt="" width="16" height="16" style="border-radius: 2px;"/>';
                                if(!(rows[j].split('|||')[1] == ".." && rows[j].split('|||')[0] == "Unauthenticated")){
                                    childhtml += '<a href="<%=LS.General.PathPrefix()%>user.aspx?username=' + htmlEncode(rows[j].split('|||')[0]) + '&userdomain=' + htmlEncode(rows[j].split('|||')[1]) + '" class="popup" rel="u||' + htmlEncode(rows[j].split('|||')[1]) + '||' + htmlEncode(rows[j].split('|||')[0]) + '">' + htmlEncode(rows[j].split('|||')[2]) + '</a>';  
                                }else{
                                    childhtml += '<span>Built-in Admin</span>';
                                }
                                childhtml += '</div>';
                            }
                        }

                        childhtml += '</div>';
                        $('#map').append(childhtml);

                        addedassets.push(obj.AddedRows[i]);
                        $('#relationstoadd').val($('#relationstoadd').val() + ($('#relationstoadd').val() == '' ? '' : ';') + addednr + '|' + obj.AddedRows[i][0]);
                        currentheight += 30;
                        if(widests < $("#map").find("[data-relation='" + addednr + "']").width()) widests = $("#map").find("[data-relation='" + addednr + "']").width();
                        if(currentheight > $('#headimg').height() - 25) {
                            currentheight = 5;
                            currentwidth += widests + 20;
                        }
                    } 
                    
                    setAllPins();
                    setDraggable();
                    if($('#savemap').parent().parent().css('display') == 'none') {
                        $('#savemap').parent().parent().show();
                        highlightSave();
                    }
                    window.onbeforeunload = function() {
                        return "Continue without saving?";
                    };
                }
                else CustomAlert(err, 'Error', 'error');
            }, '900px');
        });

        $(document).on('click', '.delmapasset', function(e) {
            e.preventDefault();
            $('#relationstodelete').val($('#relationstodelete').val() + ($('#relationstodelete').val() == '' ? '' : ';') + $(this).parent().parent().data('relation'));
            $(this).parent().parent().remove();
            if($('#savemap').parent().parent().css('display') == 'none') {
                $('#savemap').parent().parent().show();
                highlightSave();
            }
            window.onbeforeunload = function() {
                return "Continue without saving?";
            };
        });
        
        $(document).on('click', '#savemap', function(e) {
            e.preventDefault();
            ShowLoading();
            $('#savemap').parent().parent().hide();
            var assets = new Object();
            var todelete = $('#relationstodelete').val().split(';');
            $('.assetpin').each(function() {
                var top = parseInt($(this).attr('data-top'));
                top += parseInt($(this).find('div').length * 16);
                assets[parseInt($(this).data('relation'))] = parseInt($(this).attr('data-left')) + ';' + top;
            });
            $('#items div').each(function() {
                assets[parseInt($(this).data('relation'))] = '-1;-1';
            });
            $.post('<%=LS.General.PathPrefix()%>AssetActions.aspx?action=savemap2&assetid=<%= ((assetmaster)Master).location.Rows[0]["AssetID"] %>', { "Relations": JSON.stringify(assets), "delete": JSON.stringify(todelete), "relationsadd": $('#relationstoadd').val() }, function(data) {
                var dat = JSON.parse(data);
                if(dat.Error) {
                    CustomAlert(dat.Emsg, "Error", "error");
                }
                else {
                    $('#relationstodelete').val('');
                    $('#relationstoadd').val('');
                    window.onbeforeunload = null;
                    clearTimeout(savetimeout);
                    $('#savemap').parent().parent().hide();
                    $('#locationsaveinfo').show();
                    $('#locationsaveinfo').effect('highlight', 2000);
                    $('#locationsaveinfo').hide(2000);
                }
                HideLoading();
            });
        });
        
        function ShowLoading() {
            $("#loadingDialog").show();
            $("#loadingDialog2").show();
        }
        function HideLoading() {
            $("#loadingDialog").hide();
            $("#loadingDialog2").hide();
        }
        
        function UploadImg(event, ui) {
        //reload iframe
        $("#frfileupload iframe").attr("src", $("#frfileupload iframe").attr("src"));
    }


    function closeIframe(data) {

        if (data == "error: no file selected") {
            CustomAlert("please select file", "Error", "error");
            //reload iframe
            $("#frfileupload iframe").attr("src", $("#frfileupload iframe").attr("src"));
            $('#frfileupload iframe').contents().find('#btnOKimg').css("display", "none");
        } else if (data == "Error: during uploading script") {
            CustomAlert("error during uploading file", "Error", "error");
            //reload iframe
            $("#frfileupload iframe").attr("src", $("#frfileupload iframe").attr("src"));
            $('#frfileupload iframe').contents().find('#btnOKimg').css("display", "none");
        } else if (data == "Error: filesize exeeded") {
            CustomAlert("Max size exceeded(standard 4MB)", "Error", "error");
            $("#frfileupload iframe").attr("src", $("#frfileupload iframe").attr("src"));
            $('#frfileupload iframe').contents().find('#btnOKimg').css("display", "none");
        }
        else {
            $('#headimg').css({ 'width': 'auto', 'height': 'auto' });
            $('#headimg').attr('src', '<%=LS.General.PathPrefix()%>img/spinnerLarge.gif');
            $('#frfileupload').dialog('close');
            setTimeout(function() {
                $('#headimg').attr('src', '<%=LS.General.PathPrefix()%>assetpictures/<%= ((assetmaster)Master).location.Rows[0]["AssetID"]%>(temp).jpg?ddd=' + Math.round(Math.random()*10000));
                $('#headimg').load(function() {
                    $(window).resize();
                    if($('#savemap').parent().parent().css('display') == 'none') {
                        $('#savemap').parent().parent().show();
                        $('#savemap').parent().parent().effect('highlight', 2000);
                    }
                    window.onbeforeunload = function() {
                        return "Continue without saving?";
                    };
                });
            }, 500);
            
        }
    }
    
    function highlightSave() {
        $('#savemap').parent().parent().effect('highlight', 2000);
        savetimeout = setTimeout(highlightSave, 5000);
    }
    
    function setSinglePin(thiselement)
    {
        var width = thiselement.find('span').css('display') == 'none' ? 18 : thiselement.find('span').width() + 20;
        var width2 = thiselement.find('span').css('display') == 'none' ? 18 : thiselement.find('div.lastlogon a').width() + 20;
        if(thiselement.find('span').css('display') != 'none') {
            thiselement.find('div.locrelation a').each(function () {
                if(thiselement.width() + 20 > width2) width2 = thiselement.width() + 20;
            });
        }
        thiselement.css('width', width2 > width ? width2 : width + 'px');
        thiselement.css('height', thiselement.height() + 'px');
    }
    </script>
</asp:Content>
<asp:Content ContentPlaceHolderID="assetdetail" runat="Server">
    <div id="assetdata">
        <table>
            <tr>
                <td align="right" valign="top"><b>Location name:</b></td>
                <td align="left" class="stippel" style="white-space: wrap; max-width:300px; *width: 300px;"><%=HttpUtility.HtmlEncode( assetdata.Rows[0]["AssetName"].ToString() ) %></td>
            </tr>
        </table>
    </div>
            
    <br class="clear"/>

    <div id="map" style="width: 100%; height: 100%; position: relative; transform-origin: 0 0 0; -webkit-transform-origin: 0 0;" data-zoom="1">
        <img style="background-color: rgba(255,255,255,0);" id="headimg" src="
            <%
            string assid = "";
            try
            {
                assid = ((assetmaster)Master).location.Rows[0]["AssetID"].ToString();
            }
            catch { }
            if (System.IO.File.Exists(Server.MapPath("~/") + "assetpictures/" + assid + ".jpg"))
            {%><%=LS.General.PathPrefix()%>assetpictures/<%= assid %>.jpg?ddd=<%= HttpUtility.HtmlEncode(new Random().Next(0,10000)) %><% } else { %><%=LS.General.PathPrefix()%>images/floormap.png<% } %>
        "/>
                    
    </div>
    <input type="hidden" id="relationstodelete" name="relationstodelete"/>
    <input type="hidden" id="relationstoadd" name="relationstoadd"/>
    <% Server.Execute(LS.General.PathPrefix() + "Asset/Location/LocationPins.aspx?deletable=1&ChildAssetID=" + Request["AssetID"] + "&AssetID=" + ParentAssetId); %>
    <div id="frfileupload">
        <iframe marginheight="0" marginwidth="0" frameborder="0"></iframe>
    </div>
</asp:Content>
