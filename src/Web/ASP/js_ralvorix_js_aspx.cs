/*
 * Serves a large client-side JavaScript library as the body of a page request. The page class
 * marks the response as UTF-8 text/javascript with no view state. Its single render delegate
 * writes the script in fixed chunks and splices values from LS.General.PathPrefix(), LS.Tr.Do,
 * LS.General.GetWebversion and LS.User.Current() between them. FrameworkInitialize drives the
 * setup: it calls __BuildControlTree, which installs __Render__control1 as the render method, and
 * then registers the file dependency list that the constructor stored in static fields. The
 * emitted script provides jQuery UI dialog helpers (alerts, confirmations, and form dialogs with
 * validation, confirmation checks and saving), an autosuggest widget, asset hover popups,
 * rich-text editor setup, ticket history formatting, license checks, and an ajax prefilter that
 * adds the anti-forgery token to POST requests.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Page handler whose output is a script rather than HTML. IReadOnlySessionState derives from
    /// IRequiresSessionState, so listing both asks for the same read-only session access. Requests
    /// reach it through ProcessRequest like any other page.
    /// </summary>
    public class js_ralvorix_js_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Becomes true after a constructor run has filled __fileDependencies. It is static, so
        /// every instance of this page type shares it.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Wrapped form of the one-entry dependency list. It is built in the constructor and handed
        /// to AddWrappedFileDependencies on every request in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        
        /// <summary>
        /// Sets the page's app-relative path. While __initialized is still false, it also builds
        /// the dependency list for the script template file, so later instances reuse the static
        /// copy.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public js_ralvorix_js_aspx() {
            // The same path is used below as the lone file dependency, so the page's identity and
            // the file it depends on name the same resource.
            this.AppRelativeVirtualPath = "~/js/Ralvorix.js.aspx";
            // A plain static flag guards the work; the list it protects comes out the same
            // whichever instance builds it.
            if ((js_ralvorix_js_aspx.__initialized == false)) {
                // One-element array, since the template at the page's own path is the only
                // dependency registered.
                System.String[] fileDependencies = new System.String[1];
                fileDependencies[0] = "~/js/Ralvorix.js.aspx";
                // GetWrappedFileDependencies turns the virtual paths into the framework's internal
                // form. That object, not the string array, is what FrameworkInitialize passes on.
                js_ralvorix_js_aspx.__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                // Set last, after the dependency object has been stored.
                js_ralvorix_js_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Typed view of the request's profile. The cast throws InvalidCastException if
        /// Context.Profile is of another type, and yields null when the profile is null.
        /// </summary>
        protected DefaultProfile Profile {
            get {
                return ((DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false stops the page framework from wiring Page_Load-style handlers by method
        /// name, so only the render delegate installed below produces output.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Typed view of the HttpApplication serving this request. If the running application is
        /// not a global_asax, the cast throws.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(js_ralvorix_js_aspx @__ctrl) {
            // Browsers treat the response as JavaScript, so a script tag whose src points at this
            // page executes it.
            @__ctrl.ContentType = "text/javascript";
            // UTF-8 keeps any non-ASCII characters in the spliced values intact when they reach
            // the browser.
            @__ctrl.ResponseEncoding = "utf-8";
            // No view state, since the output is plain script with no form to carry a hidden
            // view-state field.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // The page has no child controls. Rendering calls __Render__control1 in their place,
            // so every byte of the response comes from that method.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the whole script body. Literal chunks alternate with calls whose results land
        /// inside JavaScript strings or expressions, so each spliced value must fit the quoting of
        /// the place it is written into.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // HttpResponse.Expires is in minutes: 10080 / 60 / 24 = 7 days. Browsers may keep
            // using a cached copy for a week, so users see edits only after their copy expires or
            // the URL changes.
            this.Response.Expires = 10080;
            // Adds a ':Contains' jQuery selector that ignores case, unlike the built-in
            // ':contains'. For an element with text 'Server A', ':Contains(server)' matches,
            // because both sides are upper-cased before indexOf. showscan toggles a block and
            // swaps its arrow image; the image path is completed by the writes that follow.
            @__w.Write(@"

jQuery.expr[':'].Contains = function (a, i, m) {
            return (a.textContent || a.innerText || """").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;
        };

function showscan(div,image)
{
        var thisLevel = document.getElementById(div);
        var thisImage = document.getElementById(image);

        if (thisLevel.style.display == ""none"")
        {
                thisLevel.style.display = ""block"";
				thisImage.src = """);
            // The prefix and 'images/expanded.png' are written back to back with no separator, so
            // together they form the img src.
            @__w.Write(LS.General.PathPrefix());
            // The image is chosen only from the block's current inline display value. 'none'
            // becomes 'block' with expanded.png; anything else becomes 'none' with collapse.png. A
            // block hidden by a stylesheet rule, whose inline display is empty, is therefore
            // hidden again on the first click.
            @__w.Write(@"images/expanded.png"";
        }
        else
        {
                var thisLevel = document.getElementById(div);
                thisLevel.style.display = ""none"";
				thisImage.src = """);
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/collapse.png"";
        }
}

function askrescandev()
{
    CustomConfirmdialog('Do you want to rescan this device?', function (data) {
        if (data) {
            return true;
        }
        else return false;
    });
}
function fnGetDomain(url) {
   return url.match(/:\/\/(.[^/]+)/)[1];
}



function checkUrl(url) {
    var request = false;
    if (window.XMLHttpRequest) {
        request = new XMLHttpRequest;
    } else if (window.ActiveXObject) {
        request = new ActiveXObject(""Microsoft.XMLHttp"");
    }

    if (request) {
        request.open(""GET"", url);
        if (request.status == 200) { return true; }
    }

    return false;
}

function allowpost() {
    if (document.getElementById('q').value == """") {
        return false;
    }
    else {
        return true;
    }

}
function ShowHide(div, column, image) {
    var thisLevel = document.getElementById(div);
    var thisColumn = document.getElementById(column);
    var thisImage = document.getElementById(image);

    if (thisLevel.style.display == ""none"") {
        thisLevel.style.display = ""block"";
        thisColumn.style.width = ""180px"";
        document.getElementById(""expander"").style.display = ""none"";
        SetCookie(div, 1);
    }
    else {
        var thisLevel = document.getElementById(div);
        thisLevel.style.display = ""none"";
        thisColumn.style.width = ""16px"";
        document.getElementById(""expander"").style.display = ""block"";
        SetCookie(div, 0);
    }
}
//Return ->
// 0-> equal
// 1-> v1 is larger
// 2-> v2 is larger
function version_compare(v1, v2) {
    
    var v1parts = v1.split('.');
    var v2parts = v2.split('.');
    
    if(v1parts.length > v2parts.length) return 1;
    else if(v2parts.length > v1parts.length) return 2;

    for (var i = 0; i < v1parts.length; ++i) {
        if (v2parts.length == i) {
            return 1;
        }

        if (v1parts[i] == v2parts[i]) {
            continue;
        }
        else if (parseInt(v1parts[i]) > parseInt(v2parts[i])) {
            return 1;
        }
        else {
            return 2;
        }
    }

    if (v1parts.length != v2parts.length) {
        return 2;
    }

    return 0;
}


function askrescan(object) {
    CustomConfirmdialog('Are you sure you want to rescan this asset?', function (data) {
        if (data) {
            $.post(object.attr(""href""), function (data) {
                var resp = $.parseJSON(data);

                if (resp.Error) {
                    //error
                    CustomAlert(""Error while adding asset to scanningqueue... \n\r "" + resp.Emsg, ""Error"",""error"");
                } else {
                var text = ""Asset is added to the scanning queue."";
                    if (resp.Emsg != """") CustomAlert(text + ""<br /><span class='rred'>""+resp.Emsg + ""</span>"", """",""info"");
                }
                return false;
            });
        }
        else return false;
    });
    return false;
}

function askwol(object) {
    CustomConfirmdialog('Are you sure you want to Wake On Lan this asset?<br /><br />This function only works if Wake On Lan is enabled on this asset!', function (data) {
        if (data) {
            $.post(object.href, function (data) {
                var resp = $.parseJSON(data);

                if (resp.Error) {
                    //error
                    CustomAlert(""Error while adding asset to queue... \n\r "" + resp.Emsg, ""Error"",""error"");
                } else {
                var text = ""Asset is added to the scanning queue."";
                    if (resp.Emsg != """") CustomAlert(text + ""<br /><span class='rred'>""+resp.Emsg + ""</span>"", """",""info"");
                }
                return false;
            });
        }
        else return false;
    });
    return false;
}

function askrescanrep(object) {

    CustomConfirmdialog('Do you want to add all assets in this report to the scanning queue?', function (data) {
        if (data) {
            //show loading screen
            if($(""#loadingDialog"").length == 0){
            var load = ""<div id='Div1' class='ui-widget-overlay' style='position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1009;'>"" +
                                            ""<img style='position:fixed;top:50%;left:50%; z-index: 1020;' src='");
            // askrescanrep appends this overlay only when no #loadingDialog exists; otherwise it
            // shows that element. The prefix completes the overlay's loading.gif src.
            @__w.Write(LS.General.PathPrefix());
            // AddedRows[0][0] holds the number of queued assets as a string, and exactly '0'
            // triggers the empty-report warning. For a row starting with '12' whose third entry is
            // 'PC1, PC2', the info reads '12 assets are added to the scanning queue.' followed by
            // the list of assets that could not be added; a non-empty Emsg goes on its own line.
            // On that success path the Div1 overlay is removed. askrescanwol, which follows, shows
            // the same overlay and applies the same count logic to Wake On Lan, but has no list of
            // assets left out.
            @__w.Write(@"images/loading.gif' />"" +

                                        ""</div>"";
            $(""body"").append(load);
            }else{
            $(""#loadingDialog"").show();
            }

            $.post(object.href, function (data) {
                //hide loading screen
                $(""#loadingDialog"").hide();
        

                var resp = $.parseJSON(data);

                if (resp.Error) {
                    CustomAlert(""Error while adding assets to scanningqueue.<br/>"" + resp.Emsg,""Error"",""error"");
                } else if(resp.AddedRows[0][0] == '0') {
                    CustomAlert(""No assets added to the scanning queue.<br/>The report/list might be empty or out of date."","""",""warning"");
                } 
                else {
           
           
                    var text = resp.AddedRows[0][0] + "" assets are added to the scanning queue."";
                    if(resp.AddedRows[0].length > 2 && resp.AddedRows[0][2] != """") {
                        text += ""<br/>Some assets could not be added: <br />"" + resp.AddedRows[0][2];
                    }
                    if (resp.Emsg != """") text += ""<br />""+resp.Emsg;
                    CustomAlert(text,"""",""info"");
                    $('#Div1.ui-widget-overlay').remove();
                }
                return false;
            });
            return false;
        }
        else return false;
    });
}

function askrescanwol(object) {

    CustomConfirmdialog('Do you want to Wake On Lan all assets in this report?<br /><br />This function only works if Wake On Lan is enabled on the assets!', function (data) {
        if (data) {
            //show loading screen
            if($(""#loadingDialog"").length == 0){
            var load = ""<div id='Div1' class='ui-widget-overlay' style='position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1009;'>"" +
                                            ""<img style='position:fixed;top:50%;left:50%; z-index: 1020;' src='");
            // Same overlay markup as in askrescanrep, shown here while the Wake On Lan request
            // runs.
            @__w.Write(LS.General.PathPrefix());
            // Ends askrescanwol and starts CustomAlert(text, title, type, reload, fonSuccess).
            // type picks the icon: 'info' p4.png, 'error' p1.png, 'warning' p2.png, 'none' no
            // icon, and anything else p4.png. Any earlier #DialogLoader2 is removed first, so a
            // second alert replaces the first. text is inserted with .html() and is therefore read
            // as markup.
            @__w.Write(@"images/loading.gif' />"" +

                                        ""</div>"";
            $(""body"").append(load);
            }else{
            $(""#loadingDialog"").show();
            }

            $.post(object.href, function (data) {
                //hide loading screen
                $(""#loadingDialog"").hide();
        

                var resp = $.parseJSON(data);
                if (resp.Error) {
                    CustomAlert(""Error while adding assets to queue.<br/>"" + resp.Emsg,""Error"",""error"");
                } else if(resp.AddedRows[0][0] == '0') {
                    CustomAlert(""No assets added to the queue.<br/>The report/list might be empty or out of date."","""",""warning"");
                } else {
           
           
                    var text = resp.AddedRows[0][0] + "" assets are added to the queue."";
                    if (resp.Emsg != """") text += ""<br />""+resp.Emsg;
                    CustomAlert(text,"""",""info"");
                }
                return false;
            });
            return false;
        }
        else return false;
    });
}


//Types : info, error & warning

function CustomAlert(text, title, type, reload, fonSuccess) {
    if (fonSuccess == undefined) fonSuccess = function (data) { };
    var titl = """";
    var typ = """";
    switch (type) {
        case ""info"":
            typ = ""p4.png"";
            break;
        case ""error"":
            typ = ""p1.png"";
            break;
        case ""warning"":
            typ = ""p2.png"";
            break;
        case ""none"":
            typ = """";
            break;
        default: typ = ""p4.png"";
            break;
    }
    if (title != undefined) titl = title;

    $(""#DialogLoader2"").remove();
    $(""body"").append(""<div id='DialogLoader2'><style type='text/css'>#DialogLoader2 form {height: 650px;}</style><div><table><tr><td valign='top'>"" + (typ == """" ? """" : ""<img src='");
            // Icon path prefix, written only into the branch used when typ is non-empty.
            @__w.Write(LS.General.PathPrefix());
            // The alert is a modal jQuery UI dialog sized to its content and capped at the window
            // height. While it is open, body overflow is hidden so the page behind does not
            // scroll; the OK, beforeClose and close handlers set it back.
            @__w.Write(@"images/""+typ+""' style= 'margin-right: 5px;' />"") + ""</td><td valign='top'><span id='dialog2text'></span></td></tr></table></div></div>"");
    $(""#dialog2text"").html(text);
    $(""#DialogLoader2"").dialog({
     maxHeight: $(window).height(),
        modal: ""true"",
        width: ""auto"",
        title: titl,
        resizable: false,
        buttons: {

            """);
            // The button label is written as an object key between double quotes, so the
            // JavaScript-encoded value has to stay inside that string.
            @__w.Write(LS.Tr.Do("OK", LS.Tr.TranslationEncoding.JavaScript));
            // OK runs fonSuccess first, then reloads the page when reload is 1, or else tears the
            // dialog down. The open handler narrows the dialog to 740px and recentres it only for
            // IE 7 and older. PreviewAlert shows data in a borderless dialog at most 80% of the
            // window wide (a 1200px window gives 960px). It hides the title bar, puts a dark
            // #previewalertbg layer behind the dialog, and makes Ctrl+A select only the preview
            // text. Clicking that layer clicks the hidden title bar's close button.
            @__w.Write(@""": function () {
                fonSuccess();
                if(reload != undefined && reload == 1) {
                    location.reload();
                }
                else {
                    $(this).dialog(""destroy"");
                    $(""#DialogLoader2"").remove();
                }
                $(""body"").css({ overflow: 'inherit' });
            }

        },
        open: function (event, ui) {
            //DIRTY IE7 layout fix
            if ($.browser.msie && $.browser.version <= 7) {

                $(""#DialogLoader2"").dialog('option', 'width', 740);
                //reset position dialog
                $(""#DialogLoader2"").dialog(""widget"").position({
                    my: 'center',
                    at: 'center',
                    of: $(window)
                });
            }
            $('#DialogLoader2 form').css('height', 'auto');
            $(""body"").css({ overflow: 'hidden' });
        },
        close: function (event, ui) {
            $(""#DialogLoader2"").remove();
            $(""body"").css(""overflow"", ""auto"");
        },
        create: function(event, ui) {
            $(""body"").css({ overflow: 'hidden' });
            $('#DialogLoader2 form').css('height', 'auto');
        },
        beforeClose: function(event, ui) {
            $(""body"").css({ overflow: 'inherit' });
        }
    });
}   

function PreviewAlert(data) {
    var width = parseInt($(window).width()) * 0.8;
    $('#DialogLoader2').remove();
    $('#previewalertbg').remove();
    $(""body"").append(""<div id='DialogLoader2' style='max-width: "" + width + ""px; *width: 900px; border-radius: 3px; display: none; margin-top: 10px;'><div><span style=' margin-top: 10px;' id='dialog2text'></span></div></div>"");
    $(""#DialogLoader2 #dialog2text"").html('<div id=""previewdata"">' + data + '</div>');
    $(""#DialogLoader2"").dialog({
     maxHeight: $(window).height(),
        modal: ""true"",
        width: ""auto"",
        resizable: false,
        open: function (event, ui) {
            $('#DialogLoader2') .prev().hide();
            $('#DialogLoader2').parent().css({'z-index':'1001', 'padding':'0px'}).before('""<div id=""previewalertbg"" style=""display: none; width: ' + $(window).width() + 'px; height: ' + $(window).height() + 'px; z-index: 1000; background-color: black; left: 0; opacity: 0.85; position: fixed; top: 0;""></div>');
            $('#previewalertbg').fadeIn(500);
            if ($.browser.msie && $.browser.version <= 7) {
                $(""#DialogLoader2"").dialog('option', 'width', 740);
                $(""#DialogLoader2"").dialog(""widget"").position({
                    my: 'center',
                    at: 'center',
                    of: $(window)
                });
            }
            $(document).on('keydown', function(e) {
              if ($('#previewdata').length > 0 && e.ctrlKey) {
                if (e.keyCode == 65 || e.keyCode == 97) { // 'A' or 'a'
                  e.preventDefault();
                  SelectText('previewdata');
                }
              }
            });
        },
        close: function (event, ui) {
            $('#previewalertbg').remove();
            $(""#DialogLoader2"").remove();
            $(""body"").css(""overflow"", ""auto"");
        },
        show: {
            effect: 'fade',
            duration: 700
        },
        hide: {
            effect: 'fade',
            duration: 700
        },
        create: function(event, ui) {
            $(""body"").css({ overflow: 'hidden' });
        },
        beforeClose: function(event, ui) {
            $(""body"").css({ overflow: 'inherit' });
        }
    });
}

$(document).on('click', '#previewalertbg', function() {
    $('#DialogLoader2').prev().find('button').trigger('click');
    $(this).fadeOut(500);
});

function CustomError(text) {

    $(""body"").append(""<div id='DialogLoader2'></div>"");
    $(""#DialogLoader2"").html(text);
    $(""#DialogLoader2"").dialog({
     maxHeight: $(window).height(),
        modal: ""true"",
        width: ""auto"",
        title: ""Error"",
        resizable: false,
        buttons: {

            """);
            // Label of the single button of CustomError, which shows text as markup under the
            // fixed title 'Error'.
            @__w.Write(LS.Tr.Do("OK", LS.Tr.TranslationEncoding.JavaScript));
            // CustomError's button destroys and removes its dialog. Standardpopup(src, title,
            // fonSuccess, widthbox) then appends #DialogLoader and loads src into it. The modal
            // opens only inside the load callback, so it is sized to the fetched content; widthbox
            // is passed straight through as the dialog width.
            @__w.Write(@""": function () {
                $(this).dialog(""destroy"");
                $(""#DialogLoader2"").remove();
            }

        },
        open: function (event, ui) {
            //DIRTY IE7 layout fix
            if ($.browser.msie && $.browser.version <= 7) {

                $(""#DialogLoader2"").dialog('option', 'width', 740);
                //reset position dialog
                $(""#DialogLoader2"").dialog(""widget"").position({
                    my: 'center',
                    at: 'center',
                    of: $(window)
                });
            }
        }

    });
}

function Standardpopup(src, title, fonSuccess, widthbox) {

    if (fonSuccess == undefined) fonSuccess = function (data) { };
    $(""body"").append(""<div id='DialogLoader'></div>"");
    $(""#DialogLoader"").load(src, function () {
    

        $(""#DialogLoader"").dialog({
         maxHeight: $(window).height(),
            modal: ""true"",
            width: widthbox,
            title: title,
            resizable: false,
            open: function(){
                $(""#DialogLoader"").dialog(""widget"").position({
                my: 'center',
                at: 'center',
                of: $(window)
                });
            },
            buttons: {

                """);
            @__w.Write(LS.Tr.Do("OK", LS.Tr.TranslationEncoding.JavaScript));
            // OK calls fonSuccess before the teardown. The create handler removes document
            // handlers in the focusin.dialog namespace one tick later, so focus is no longer held
            // inside this modal. closeStandardDialog offers the same teardown to callers.
            // StandardDialog(src, title, fonSuccess, extraParam1, extraParam2, confirmMessage,
            // functions) starts here: it resets the global submitted flag that saveDialog uses to
            // block double posts and replaces any earlier #loadingDialog overlay.
            @__w.Write(@""": function () {
                    fonSuccess();
                    $(this).dialog(""destroy"");
                    $(""#DialogLoader"").remove();
                    $(""body"").css({ overflow: 'inherit' });
                }

            },
            close: function (event, ui) {
                $(""body"").css(""overflow"", ""auto"");
            },
            create: function(event, ui) {
                $(""body"").css({ overflow: 'hidden' });
                $('#DialogLoader form').css('height', 'auto');
                if (window.jQuery && window.jQuery.ui.dialog) {
                setTimeout(function() {
                    $(document).unbind(""focusin.dialog"");
                }, 0);
                }
            },
            beforeClose: function(event, ui) {
                $(""body"").css({ overflow: 'inherit' });
            }

        });
    });

}


function closeStandardDialog(){
    $(""#DialogLoader"").dialog(""destroy"");
    $(""#DialogLoader"").remove();
    $(""body"").css({ overflow: 'inherit' });
}

/* This function makes a standard dialog for adding data to table */
var submitted;
function StandardDialog(src, title, fonSuccess, extraParam1, extraParam2, confirmMessage, functions) {
    submitted = false;
    //open loading dialogscreen
    $(""#loadingDialog"").remove();
    $(""body"").append(""<div id='loadingDialog' class='ui-widget-overlay' style='position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1001;'><style type='text/css'>#DialogLoader form {height: 650px;}</style><img style='position:fixed;top:50%;left:50%; z-index: 1003;' src='");
            // Spinner in the full-window overlay. The style tag in the same markup gives dialog
            // forms a fixed 650px height until the open and create handlers set it to auto.
            @__w.Write(LS.General.PathPrefix());
            // A fresh #DialogLoader replaces any earlier one and holds only a spinner until the
            // form has loaded.
            @__w.Write(@"images/loading.gif' /></div>"");

    if (fonSuccess == undefined) fonSuccess = function (data) { };
    $(""#DialogLoader"").remove();
    $(""body"").append(""<div id='DialogLoader' style='min-width: 350px;' ><img src='");
            @__w.Write(LS.General.PathPrefix());
            // submitBtn is assigned without var, so it becomes a global. The Enter-key handler
            // below reads it, and any later StandardDialog call overwrites it.
            @__w.Write(@"images/loading.gif' /></div>"");
   
   // define name of submit button
   submitBtn = (extraParam1 === undefined) ? """);
            // Submit label used when extraParam1 is not given.
            @__w.Write(LS.Tr.Do("Ok", LS.Tr.TranslationEncoding.JavaScript));
            // A given extraParam1 doubles as the label, with a space inserted at each
            // lower-to-upper case change: 'AddAsset' becomes 'Add Asset'. The button key is that
            // label passed through a throwaway div, so entities such as '&amp;' become plain text.
            // On click, functions.preSubmitAction runs first. functions.preSubmitCheck, when
            // present, must return truthy or submitAction is skipped. extraParam1 is URI-encoded
            // before it reaches submitAction and saveDialog, where it becomes a POST field name.
            // closeAction runs after every click, whether or not the submit went ahead.
            @__w.Write(@""" : extraParam1.replace(/([a-z])([A-Z])/g, '$1 $2');
   
   // declare functions for buttons
   var dialogButtons = {};
   dialogButtons[$(""<div/>"").html(submitBtn).text()] = { click : function () {
                                    if(functions){ 
                                        if(functions.preSubmitAction) functions.preSubmitAction();
                                        if(functions.preSubmitCheck){ // Check voor alles gesubmit wordt, retrun true om verder te gaan
										    var success = functions.preSubmitCheck();
										    if(success){
											    submitAction(src, title, fonSuccess, encodeURIComponent(extraParam1), extraParam2, confirmMessage, functions);
										    }
									    }else{
										    submitAction(src, title, fonSuccess, encodeURIComponent(extraParam1), extraParam2, confirmMessage, functions);
									    }
                                    }else{
                                        submitAction(src, title, fonSuccess, encodeURIComponent(extraParam1), extraParam2, confirmMessage);
                                    }
                                        
                                    $(""body"").css({ overflow: 'inherit' });
 
                                    if(functions && functions.closeAction) functions.closeAction();
                                },
                                id: ""dialogOK"",
                                text: $(""<div/>"").html(submitBtn).text()
                              }



    dialogButtons[""Cancel""] = { click : function () {
                                        $(this).dialog(""destroy"");
                                        $(""#DialogLoader"").remove();
                                        $(""body"").css({ overflow: 'inherit' });
                                        $('.colorpicker').hide();
                                        if(functions && functions.closeAction) functions.closeAction();
                                        if (functions && functions.cancelCloseAction) functions.cancelCloseAction();
                                    },
                                id: ""dialogCancel"",
                                text: """);
            // Cancel label. The Cancel handler tears the dialog down, hides colour pickers, then
            // runs closeAction and cancelCloseAction.
            @__w.Write(LS.Tr.Do("Cancel", LS.Tr.TranslationEncoding.JavaScript));
            // The dialog is created closed and opened in the load callback once the form is
            // present. isLoad=true is appended with '?' or '&' as needed: 'x.aspx' becomes
            // 'x.aspx?isLoad=true', and 'x.aspx?id=3' becomes 'x.aspx?id=3&isLoad=true'. After
            // loading, Enter in an input clicks the submit button unless it is disabled, and
            // extraParam2 is stored as URI-encoded JSON in #hiddendata. #chksm is recomputed on
            // every input focusout from the joined values of the non-hidden, non-checkbox,
            // non-radio inputs; for four known form ids only 'name' and one other field count. The
            // first 16 character codes are joined and divided by 15: values 'ab' give '9798' / 15
            // = 653.2, stored as '6532' (dot removed, at most 10 characters).
            @__w.Write(@"""
                              }

    $(""#DialogLoader"").dialog({
    maxHeight: $(window).height(),
        autoOpen: false,
        modal: ""true"",
        width: ""auto"",
        title: title,
        resizable: false,
        draggable: false,
        buttons: dialogButtons,
        close: function (event, ui) {
            $(""#DialogLoader"").remove();
            $(""body"").css({ overflow: 'inherit' });
            if(functions && functions.closeAction) functions.closeAction();
            if (functions && functions.cancelCloseAction) functions.cancelCloseAction();
        },
        open: function (event, ui) {
            //DIRTY IE7 layout fix
            if ($.browser.msie && $.browser.version <= 7) {
                $(""#DialogLoader"").dialog('option', 'width', 740);
                //reset position dialog
                if($(""#DialogLoader"").parent().width() < $(""#DialogLoader"").find('form:first').width()) $(""#DialogLoader"").parent().css('width', $(""#DialogLoader"").find('form:first').width() + 60 + 'px');
                SetDialogPosition();
                if(parseInt($(""#DialogLoader"").parent().css('top')) < 0) $(""#DialogLoader"").parent().css('top', '0px');
            }

            if(functions != undefined){
                if(functions.openCallback != undefined){
                    functions.openCallback();
                }
            }
            $(""body"").css({ overflow: 'hidden' });
            $('#DialogLoader form').css('height', 'auto');
        },
        create: function(event, ui) {
          $(""body"").css({ overflow: 'hidden' });
          $('#DialogLoader form').css('height', 'auto');
        },
        beforeClose: function(event, ui) {
          $(""body"").css({ overflow: 'inherit' });
          $('.colorpicker').hide();
        }
    });
    
    var alteredSrc = src;
    if (src.indexOf('?') != -1) alteredSrc = src+'&isLoad=true';
    else alteredSrc = src+'?isLoad=true'
    $(""#DialogLoader"").load(alteredSrc, function () {
        
        //reset position dialog
        $(""#DialogLoader"").dialog(""widget"").position({
            my: 'center',
            at: 'center',
            of: $(window)
        });
        //disable ENTER SUBMIT and trigger 'Ok' onclick
        $('#DialogLoader input').keypress(function (e) {
            if (e.which == 13) {
                e.preventDefault();
                if(!$("":button:contains('"" + $(""<div/>"").html(submitBtn).text() + ""')"").hasClass('ui-state-disabled')) $("":button:contains('"" + $(""<div/>"").html(submitBtn).text() + ""')"").trigger(""click"");
            }
        });

        if(extraParam2 != undefined) $(""#DialogLoader form"").append('<input style=""display: none;"" id=""hiddendata"" type=""text"" value=""' + encodeURIComponent(JSON.stringify(extraParam2)) + '""/>');
        $(""#DialogLoader form"").append('<input style=""display: none;"" id=""chksm"" type=""text"" value=""101010""/>');
        $(document).off('focusout', '#DialogLoader form input');
        $(document).on('focusout', '#DialogLoader form input', function() {
	    var chksm = '';
            $(""#DialogLoader form input:not(#chksm):not([type='checkbox'])"").each(function() {
                if(!$(this).parent().hasClass('aspNetHidden') && $(this).attr('type') != 'hidden' && $(this).attr('id') != 'hiddendata' && $(this).attr('type') != 'radio'){
                    var addtochksm = true;
                    switch($('#DialogLoader form').attr('id')) {
                        case 'frmAddRule':
                        case 'editrulefrm':
                            if($(this).attr('id') != 'name' && $(this).attr('id') != 'conditiontext1') addtochksm = false;
                            break;
                        case 'addagentfrm':
                        case 'addclientfrm':
                            if($(this).attr('id') != 'name' && $(this).attr('id') != 'email') addtochksm = false;
                            break;
                    }
                    if(addtochksm) {
                        chksm += $(this).val();
                    }
                }
            });
            var chksm2 = '';
	        for(var j = 0; j < chksm.length; j++) {
                var tempj = j;
                if(j > 14) j = chksm.length;
		        chksm2 += chksm.charCodeAt(tempj);
	        }
            $('#DialogLoader form #chksm').val(((chksm2 / 15) + """").replace('.', '').replace(',', '').substring(0, 10));
        });

        $(""#DialogLoader"").dialog(""open"");

        //close loading dialogscreen
        $(""#loadingDialog"").remove();

        var first = $(""#DialogLoader form input[type='text']:visible"").first();
        try{
			SetCaretAtEnd(first[0]);
        }catch(e){}

    });
}

function SetDialogPosition(){  
    $(""#DialogLoader"").dialog(""widget"").position({
        my: 'center',
        at: 'center',
        of: $(window)
    });
}

function submitAction(src, title, fonSuccess, extraParam1, extraParam2, confirmMessage, functions){
	var form = $(""#DialogLoader"").find(""form"");
	var serial = form.serialize();
	if (form.length == 0) form = $(""#dialogpart form""); //if dialog !contain form => form is in dialogpart

	$("".required"", form).addClass(""nospecialsigns""); //auto add specialsign checking on required fields
	//remove no specialsigns from password fields
	$(""#password1"").removeClass(""nospecialsigns"");
	$(""#password"").removeClass(""nospecialsigns"");
    $(""#password2"").removeClass(""nospecialsigns"");

	$('#DialogLoader form input:first-child').trigger('focusout');

	//Validate
	form.validate({
        errorPlacement: function (error, element) {},
		invalidHandler: function (e, validator) {
			var errors = validator.numberOfInvalids();
			if (errors) {
				$(""div[aria-describedby='DialogLoader']  .ui-dialog-buttonpane div.verror"").remove();
				$(""div[aria-describedby='DialogLoader']  .ui-dialog-buttonpane"").prepend(""<div class='verror' style='float:left;'></div>"");
				var message = """";
			  
				$(validator.errorList).each(function (key, val) {
					//only add unique errors
					if (message.indexOf(val.message) == -1) message += ""<span class='rred'>* "" + val.message + ""</span><br />"";
				});
				$(""div.verror"").html(message);
				$(""div.verror"").show();
                
                if(functions && functions.invalidCallback){
                    functions.invalidCallback(validator);
                }

			} else {
				$(""div.verror"").hide();
			}
		}
	});

	var isValid = form.valid();

	//CONFIRM CHECKS
	var message = """";
    var validNetbios = false;
    
    if(isValid){
    if($('#ScanningTarget option:selected').val() === undefined){
	    if(confirmMessage != undefined){
            if(typeof(confirmMessage) == 'object'){
                if(confirmMessage.confirm != undefined){
                    message = confirmMessage.confirm;
                }
            }else{
                message = confirmMessage;
            } 
	    }
        }else if($('#ScanningTarget option:selected').val() == 3 && confirmMessage.confirm != undefined){
            message = confirmMessage.confirm;
        }

        if(functions && functions.confirmCheck){
            message = functions.confirmCheck(form);
        }
    }

	if($("".netbios"", form).val() != undefined && $("".netbios"", form).val() != """"){                                                             
		var val = $("".netbios"", form).val() || """";
		var t = val[0] != ""."";
		if ($("".netbios"", form).hasClass(""windowslogin"")) val = val.substr(1, val.length);
        if(val.indexOf(""@"") == -1){
            if (val.indexOf(""."") != -1) message = ""<span style='color:red;'>A netbios name usually doesn't contain a '.',\n\r are you sure this is correct?</span> "";
            if (val.indexOf("" "") != -1 ) message = ""<span style='color:red;'>A netbios name usually doesn't contain a space,\n\r are you sure this is correct?</span>"";
         }
	} 

	if($("".workgroupadd"", form).val() != undefined && $("".workgroupadd"", form).val() != """"){                                                             
		var val = $("".workgroupadd"", form).val() || """";
		var t = val[0] != ""."";
        validNetbios = true;
        if (val.indexOf(""."") != -1) message = ""<span style='color:red;'>It is not possible for a workgroup name to contain a '.'</span> "";
        if(val.indexOf("" "") != -1 ) message = ""<span style='color:red;'>It is not possible for a workgroup name to contain a space</span>"";
	} 

	if($("".targetadd"", form).val() != undefined && $("".targetadd"", form).val() != """"){                                                             
		var val = $("".targetadd"", form).val() || """";
		var t = val[0] != ""."";
        validNetbios = true;
        if (val.indexOf(""."") != -1) message = ""<span style='color:red;'>It is not possible for a computer name to contain a '.'</span> "";
        if(val.indexOf("" "") != -1 ) message = ""<span style='color:red;'>It is not possible for a computer name to contain a space</span>"";
	} 



    if($(""[name='package']"",form).val() != undefined){
		var val = $(""[name='package']"",form).val();
		$.post('");
            // submitAction validates with jquery.validate and collects each distinct message once
            // in the button pane. For a valid form it picks confirmation text: confirmMessage
            // itself if it is a string, or its confirm property, or the result of
            // functions.confirmCheck(form) when given. A netbios name without '@' that contains
            // '.' or a space, or a workgroup or computer name doing so, replaces that text with a
            // warning. For a form with a package field, this request asks whether the package
            // shuts assets down.
            @__w.Write(LS.General.PathPrefix());
            // Any answer other than 'False' swaps in the reboot warning. CustomConfirmdialog then
            // calls saveDialog immediately when the message is empty, or after the user accepts.
            @__w.Write(@"deployment/DeploymentActions.aspx?action=IsShutDownPackage&packageID='+val , function (isShutDownPackage){
			if(isShutDownPackage != ""False"") {
				message = ""<img src='");
            // Reboot warning icon. When the answer is 'False', the message chosen earlier
            // (possibly empty) is kept.
            @__w.Write(LS.General.PathPrefix());
            // A share username containing 'admin' needs a security confirmation; any other share
            // username saves directly. Otherwise, a message from a workgroup or computer name
            // check (validNetbios true) is shown in the button pane and nothing is saved, while
            // any other message only asks: workgroup 'MY.GROUP' is blocked, and netbios 'pc 1'
            // asks. saveDialog validates again, covers the dialog and disables its buttons. Forms
            // with a file input go through ajaxSubmit in an iframe; others are POSTed as
            // serialized fields plus chksm, once per submitted flag. Any fonSuccess result other
            // than false closes the dialog; false re-enables it for another try.
            @__w.Write(@"images/p2.png'/><p style='display:inline-block;margin: 10px;'>This package will shut down/reboot all assets it is executed on.</br>Are you sure you want to proceed?</p>"";
			}
			CustomConfirmdialog(message, function (data) {
				 if (data) {
					saveDialog(src, fonSuccess, extraParam1, extraParam2);
				 }else return false;
			});
		});
	}else if($(""#txtshareusername"",form).val() != undefined){
        var username = $(""#txtshareusername"",form).val();
        if(username.indexOf(""admin"") > -1){
            message = ""This seems to be an admin account. Using an administrator account is a severe security risk! <br/>Are you sure you want to use these credentials?"";
		    CustomConfirmdialog(message, function (data) {
			    if (data) {
			    saveDialog(src, fonSuccess, extraParam1, extraParam2);
			    }else return false;
		    });
        }else{
            saveDialog(src, fonSuccess, extraParam1, extraParam2);
        }
    }else {
		if(message != '' && !validNetbios){
			CustomConfirmdialog(message, function (data) {
				 if (data) {
					saveDialog(src, fonSuccess, extraParam1, extraParam2);
				 }else return false;
			});
		}else if(validNetbios && message != '' ){
            $("".ui-dialog-buttonpane div.verror"").remove();
            $("".ui-dialog-buttonpane"").prepend(""<div class='verror' style='float:left;'></div>"");                
            $(""div.verror"").html(message);
			$(""div.verror"").show();
            return false;
        }else{
            saveDialog(src, fonSuccess, extraParam1, extraParam2);
        }
	}
}

function saveDialog(src, fonSuccess, extraParam1, extraParam2){
    var form = $(""#DialogLoader"").find(""form"");
	var serial = form.serialize();
    var isValid = form.valid();

    if (isValid) {
        //Add saving overlay
	    $(""#DialogLoader"").append(""<div class='loading' style='width:100%; height:100%; background-color:white; opacity:0.7; position:absolute; top:0;left:0;'></div>"");
        $(""#DialogLoader"").parent().find('button').addClass(""ui-state-disabled"");
        $(""#DialogLoader"").parent().find('button').prop(""disabled"", true);

	    //Save Dialog
		if($('#DialogLoader input[type=file]').length > 0 ) {
			var dataarray = {};
			if(extraParam1 != undefined && extraParam2 != undefined) dataarray[extraParam1] =JSON.stringify(extraParam2);
			dataarray['chksm'] = $('#DialogLoader form #chksm').val();
			$('#DialogLoader form').ajaxSubmit({
				url: src,
				type: 'POST',
				data: dataarray,
                dataType: 'json',
				iframe: true,
				complete: function (xhr) {
					var ret = fonSuccess(xhr.responseText);
					if (ret != false) {
						$(""#DialogLoader"").dialog('close');
						$(""#DialogLoader"").remove();
					} else {
						//remove loading screen and try again
						$(""#DialogLoader .loading"").remove();
                        $(""#DialogLoader"").parent().find('button').removeClass(""ui-state-disabled"");
                        $(""#DialogLoader"").parent().find('button').prop(""disabled"", false);
					}
				},
				error: function(data ) {
                    $(""#DialogLoader"").parent().find('button').removeClass(""ui-state-disabled"");
                    $(""#DialogLoader"").parent().find('button').prop(""disabled"", false); 
                    CustomAlert(data);
                }
			});
		}
		else {
			if(!submitted){
				submitted = true;
				$.post(src, ((extraParam1 === undefined && extraParam2 === undefined) ? serial : serial + ""&"" + extraParam1 + ""="" + JSON.stringify(extraParam2)) + ""&chksm="" + $('#DialogLoader form #chksm').val(), function (data) {
					var ret = fonSuccess(data);
					if (ret != false) {
						$(""#DialogLoader"").dialog('destroy');
						$(""#DialogLoader"").remove();
                        
					} else {
						//remove loading screen and try again
						submitted = false;
						$(""#DialogLoader .loading"").remove();
                        $(""#DialogLoader"").parent().find('button').removeClass(""ui-state-disabled"");
                        $(""#DialogLoader"").parent().find('button').prop(""disabled"", false);
					}
				}).fail(function (xhr, status, error) {
					submitted = false;
					CustomAlert(xhr.responseText);
                    $(""#DialogLoader"").parent().find('button').removeClass(""ui-state-disabled"");
                    $(""#DialogLoader"").parent().find('button').prop(""disabled"", false);
				});
			}
		}
    }
}

function SetCaretAtEnd(elem) {
        var elemLen = elem.value.length;
        // For IE Only
        if (document.selection) {
            // Set focus
            elem.focus();
            // Use IE Ranges
            var oSel = document.selection.createRange();
            // Reset position to 0 & then set at end
            oSel.moveStart('character', -elemLen);
            oSel.moveStart('character', elemLen);
            oSel.moveEnd('character', 0);
            oSel.select();
        }
        else if (elem.selectionStart || elem.selectionStart == '0') {
            // Firefox/Chrome
            elem.selectionStart = elemLen;
            elem.selectionEnd = elemLen;
            elem.focus();
        } // if
    } // SetCaretAtEnd()

// this dialog is used to place over a StandardDialog, and send data back to that dialog once this one closes 
window.numberOfAppendDialogs = 0;
function StandardAppendDialog(src, title, fonSuccess, wide, extraParam) {
    window.numberOfAppendDialogs++;
    //open loading dialogscreen
    $(""body"").append(""<div id='loadingDialogAppend"" + window.numberOfAppendDialogs + ""' class='loadingDialogAppend ui-widget-overlay' style='position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1001;'><style type='text/css'>.appendDialog form {height: 650px;}</style><img style='position:fixed;top:50%;left:50%; z-index: 1003;' src='");
            // StandardAppendDialog stacks a dialog over a StandardDialog.
            // window.numberOfAppendDialogs numbers the stack: the second open one uses
            // loadingDialogAppend2 and DialogLoaderAppend2. Handlers read the counter when they
            // fire, not when bound, so they act on the topmost dialog. The success, cancel,
            // failure and close paths decrement it.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/loading.gif' /></div>"");
    if (fonSuccess == undefined) fonSuccess = function (data) { };
    $(""body"").append(""<div id='DialogLoaderAppend"" + window.numberOfAppendDialogs + ""' class='appendDialog' style='min-width: 350px;'><img src='");
            @__w.Write(LS.General.PathPrefix());
            // Created closed, with the width from wide or auto; it opens in the load callback.
            @__w.Write(@"images/loading.gif' /></div>"");

    $(""#DialogLoaderAppend"" + window.numberOfAppendDialogs).dialog({
     maxHeight: $(window).height(),
        autoOpen: false,
        modal: ""true"",
        width: wide == undefined ? ""auto"" : wide,
        title: title,
        resizable: false,
        draggable: false,

        buttons: {
            """);
            // Key of the OK entry; the visible text is set separately through 'text'.
            @__w.Write(LS.Tr.Do("OK", LS.Tr.TranslationEncoding.JavaScript));
            // OK disables the buttons, validates as submitAction does but without confirmation
            // text, and uses the browser's confirm when a netbios value contains '.'. A valid or
            // confirmed form is posted: file forms through ajaxSubmit in an iframe, others as
            // serialized fields plus chksm. When fonSuccess returns anything but false, the raw
            // response is written into #ToAppend inside the underlying #DialogLoader, which is how
            // data reaches the dialog below, and this one is removed. A failed plain POST shows
            // the response and closes this dialog. The buttons are re-enabled as soon as the
            // request is sent, not when it completes.
            @__w.Write(@""": { click : function () {
                $('#DialogLoaderAppend' + window.numberOfAppendDialogs).next().find('.ui-dialog-buttonset button').button('disable');
                var form = $(""#DialogLoaderAppend"" + window.numberOfAppendDialogs).find(""form"");

                var serial = form.serialize();


                if (form.length == 0) form = $(""#dialogpart form""); //if dialog !contain form => form is in dialogpart

                $("".required"", form).addClass(""nospecialsigns""); //auto add specialsign checking on required fields
                //remove no specialsigns from password fields
                $(""#password1"").removeClass(""nospecialsigns"");
                $(""#password"").removeClass(""nospecialsigns"");

                $('#DialogLoaderAppend' + window.numberOfAppendDialogs + ' form input:first-child').trigger('focusout');

                //Validate
                form.validate({
                    errorPlacement: function (error, element) {
                    },
                    invalidHandler: function (e, validator) {
                        var errors = validator.numberOfInvalids();
                        if (errors) {
                            $(""#DialogLoaderAppend"" + window.numberOfAppendDialogs + "" + div.ui-dialog-buttonpane div.verror"").remove();
                            $(""#DialogLoaderAppend"" + window.numberOfAppendDialogs + "" + div.ui-dialog-buttonpane"").prepend(""<div class='verror' style='float:left;'></div>"");
                            var message = """";
                       
                            $(validator.errorList).each(function (key, val) {
                                //only add unique errors
                                if (message.indexOf(val.message) == -1) message += ""<span class='rred'>* "" + val.message + ""</span><br />"";
                            });
                            $(""div.verror"").html(message);
                            $(""div.verror"").show();
                        } else {
                            $(""div.verror"").hide();
                        }
                    }
                });
                var isValid = form.valid();
                //CONFIRM CHECKS
                var val = $("".netbios"", form).attr(""value"") || """";
                var t = val[0] != ""."";
                if ($("".netbios"", form).hasClass(""windowslogin"")) val = val.substr(1, val.length);
                if (val.indexOf(""."") != -1) {
                    var v = confirm(""A netbiosname normally doesn't contains a '.',\n\r are you sure this is correct?"");
                    if (!v) isValid = false;
                }

                if (isValid) {

                    //Add saving overlay
                    $(""#DialogLoaderAppend"" + window.numberOfAppendDialogs).append(""<div class='loading' style='width:100%; height:100%; background-color:white; opacity:0.7; position:absolute; top:0;left:0;'></div>"");

                    //Save Dialog
                    if($('#DialogLoaderAppend' + window.numberOfAppendDialogs + ' input[type=file]').length > 0) {
			            var dataarray = {};
			            dataarray['chksm'] = $('#DialogLoader' + window.numberOfAppendDialogs + ' form #chksm').val();
			            $('#DialogLoaderAppend' + window.numberOfAppendDialogs + ' form').ajaxSubmit({
				            url: src,
				            type: 'POST',
				            data: dataarray,
                            dataType: 'json',
				            iframe: true,
				            complete: function (xhr) {
					            var ret = fonSuccess(xhr.responseText);
					            if (ret != false) {
                                    $(""#DialogLoader #ToAppend"").val(xhr.responseText);
						            $(""#DialogLoaderAppend"" + window.numberOfAppendDialogs ).dialog('close');
						            $(""#DialogLoaderAppend"" + window.numberOfAppendDialogs ).remove();
                                    window.numberOfAppendDialogs--;
					            } else {
						            //remove loading screen and try again
						            $(""#DialogLoaderAppend"" + window.numberOfAppendDialogs + "" .loading"").remove();
					            }
				            },
				            error: function(data ) { CustomAlert(data); }
			            });
		            }
                    else {
                        $.post(src, serial + ""&chksm="" + $('#DialogLoaderAppend' + window.numberOfAppendDialogs + ' form #chksm').val(), function (data) {
                            var ret = fonSuccess(data);
                            if (ret != false) {
                                $(""#DialogLoader #ToAppend"").val(data);
                                $(""#DialogLoaderAppend"" + window.numberOfAppendDialogs).dialog('destroy');
                                $(""#DialogLoaderAppend"" + window.numberOfAppendDialogs).remove();
                                window.numberOfAppendDialogs--;
                            } else {
                                //remove loading screen and try again
                                $(""#DialogLoaderAppend"" + window.numberOfAppendDialogs + "" .loading"").remove();
                            }
                        }).fail(function (xhr, status, error) {
                            CustomAlert(xhr.responseText);
                            $(""#DialogLoaderAppend"" + window.numberOfAppendDialogs).dialog(""destroy"");
                            $(""#DialogLoaderAppend"" + window.numberOfAppendDialogs).remove();
                            $(""body"").css(""overflow"", ""auto"");
                            window.numberOfAppendDialogs--;
                        });
                    }
                }
                $('#DialogLoaderAppend' + window.numberOfAppendDialogs).next().find('.ui-dialog-buttonset button').button('enable');
                return false;
            }, 'class': 'dialogOK',
               'text' : '");
            // Visible OK text; the object key above only names the entry.
            @__w.Write(LS.Tr.Do("OK", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"' },
            '");
            // Cancel key, also used as its visible text below.
            @__w.Write(LS.Tr.Do("Cancel", LS.Tr.TranslationEncoding.JavaScript));
            // Cancel destroys and removes the top dialog and decrements the counter.
            @__w.Write(@"': { click : function () {
                $(this).dialog(""destroy"");
                $(""#DialogLoaderAppend"" + window.numberOfAppendDialogs).remove();
                window.numberOfAppendDialogs--;
            }, 'class': 'dialogCancel',
               'text' : '");
            @__w.Write(LS.Tr.Do("Cancel", LS.Tr.TranslationEncoding.JavaScript));
            // close removes the top dialog and decrements the counter. Content comes from
            // .load(src, {data: extraParam}); an object argument makes jQuery send it as a POST.
            // After loading, #chksm is added and recomputed on focusout as in StandardDialog,
            // except that radio inputs are not skipped, and the first text input gets focus.
            // ajlist follows: an autosuggest bound to one input by id. If base.ajlist already
            // exists, an alert says so before the definition is replaced. Options are merged by
            // type, so one whose type differs from the default's is replaced: {delay: '500'} ends
            // up as 900. The key handlers are set as on* properties, replacing the field's
            // existing ones.
            @__w.Write(@"' }   
        },
        close: function (event, ui) {
            $(""#DialogLoaderAppend"" + window.numberOfAppendDialogs).remove();
            window.numberOfAppendDialogs--;

        },
        open: function (event, ui) {
            //DIRTY IE7 layout fix
            if ($.browser.msie && $.browser.version <= 7) {

                $(""#DialogLoaderAppend""+ window.numberOfAppendDialogs).dialog('option', 'width', 740);
                //reset position dialog
                $(""#DialogLoaderAppend""+ window.numberOfAppendDialogs).dialog(""widget"").position({
                    my: 'center',
                    at: 'center',
                    of: $(window)
                });
            }
            $('#DialogLoaderAppend' + window.numberOfAppendDialogs + ' form').css('height', 'auto');
        }

    });


    $(""#DialogLoaderAppend"" + window.numberOfAppendDialogs).load(src, {data: extraParam}, function () {



        //reset position dialog
        $(""#DialogLoaderAppend"" + window.numberOfAppendDialogs).dialog(""widget"").position({
            my: 'center',
            at: 'center',
            of: $(window)
        });
        //disable ENTER SUBMIT and trigger 'Ok' onclick
        $('#DialogLoaderAppend' + window.numberOfAppendDialogs + ' input').keypress(function (e) {
            if ( $('#DialogLoaderAppend'+ window.numberOfAppendDialogs).next().find("".dialogOK"").attr('class').indexOf('disabled') < -1) {
                if (e.which == 13) {
                    e.preventDefault();
                    $('#DialogLoaderAppend'+ window.numberOfAppendDialogs).next().find("".dialogOK"").click();
                }
            }
        });

        $(""#DialogLoaderAppend"" + window.numberOfAppendDialogs + "" form"").append('<input style=""display: none;"" id=""chksm"" type=""text"" value=""101010""/>');
        $(document).off('focusout', '#DialogLoaderAppend' + window.numberOfAppendDialogs + ' form input');
        $(document).on('focusout', '#DialogLoaderAppend' + window.numberOfAppendDialogs + ' form input', function() {
            var chksm = '';
            $(""#DialogLoaderAppend"" + window.numberOfAppendDialogs + "" form input:not(#chksm):not([type='checkbox'])"").each(function() {
                if(!$(this).parent().hasClass('aspNetHidden')  && $(this).attr('type') != 'hidden' && $(this).attr('id') != 'hiddendata'){
                    var addtochksm = true;
                    switch($('#DialogLoader' + window.numberOfAppendDialogs + ' form').attr('id')) {
                        case 'frmAddRule':
                        case 'editrulefrm':
                            if($(this).attr('id') != 'name' && $(this).attr('id') != 'conditiontext1') addtochksm = false;
                            break;
                        case 'addagentfrm':
                        case 'addclientfrm':
                            if($(this).attr('id') != 'name' && $(this).attr('id') != 'email') addtochksm = false;
                            break;
                    }
                    if(addtochksm) {
                        chksm += $(this).val();
                    }
                }
            });
            var chksm2 = '';
	        for(var j = 0; j < chksm.length; j++) {
                var tempj = j;
                if(j > 14) j = chksm.length;
		        chksm2 += chksm.charCodeAt(tempj);
	        }
            $('#DialogLoaderAppend' + window.numberOfAppendDialogs + ' form #chksm').val(((chksm2 / 15) + """").replace('.', '').replace(',', '').substring(0, 10));
        });  

        $(""#DialogLoaderAppend""+ window.numberOfAppendDialogs).dialog(""open"");
        //close loading dialogscreen
        $(""#loadingDialogAppend""+ window.numberOfAppendDialogs).remove();

        var first = $(""#DialogLoaderAppend"" + window.numberOfAppendDialogs + "" form input[type='text']"").first();
        first.focus(); //focus on first TEXTBOX

    });
}


 if (typeof (hainraja) == ""undefined"")
     base = hainraja = {};
 if (typeof (base.ajlist) == ""undefined"")
     base.ajlist = {};
 else
     CustomAlert(""ajlist is already set!"",""Javascript error!"", ""error"");
 // The main function
 base.ajlist = function (id, param) {
     // no DOM - give up!

     if (!document.getElementById)
         return 0;
     // get field via DOM
     this.fld = base.DOM.gE(id);
     if (!this.fld)
         return 0;
     // init variables
     this.sInp = """";
     this.nInpC = 0;
     this.aSug = [];
     this.iHigh = 0;
     // parameters object
     this.oP = param ? param : {};

     // defaults	
     var k, def =
		{
		    minchars: 1,
		    meth: ""get"",
		    varname: ""input"",
		    className: ""ajlist"",
		    timeout: 10000,
		    delay: 900,
		    offsety: 0,
		    shownoresults: false,
		    noresults: ""No results!"",
		    maxheight: 250,
		    cache: false,
		    maxentries: 25
		};
     // Now take user override
     for (k in def) {
         if (typeof (this.oP[k]) != typeof (def[k]))
             this.oP[k] = def[k];
     }
     // set keyup handler for field
     // and prevent autocomplete from client
     var p = this;
     // NOTE: not using addEventListener because UpArrow fired twice in Safari
     this.fld.onkeypress = function (ev) { return p.onKeyPress(ev); };
     this.fld.onkeyup = function (ev) { return p.onKeyUp(ev); };
     this.fld.onkeydown = function (ev) { return p.onKeyDown(ev); };
     // Disable browser autocomplete option
     this.fld.setAttribute(""autocomplete"", ""off"");
 };

 base.ajlist.prototype.onKeyPress = function (ev) {
     var key = (window.event) ? window.event.keyCode : ev.keyCode;
     // set responses to keydown events in the field
     // this allows the user to use the arrow keys to scroll through the results
     // ESCAPE clears the list
     // TAB sets the current highlighted value
     var RETURN = 13;
     var TAB = 9;
     var ESC = 27;
     var ARRUP = 38;
     var ARRDN = 40;

     var bubble = 1;
     switch (key) {
         case RETURN:
             this.setHighlightedValue();
             bubble = 1;
             break;

         case ESC:
             this.clearSuggestions();
             break;
     }
     return bubble;
 };

 base.ajlist.prototype.onKeyDown = function (ev) {
     var key = (window.event) ? window.event.keyCode : ev.keyCode;
     // set responses to keydown events in the field
     // this allows the user to use the arrow keys to scroll through the results
     var ARRUP = 38;
     var ARRDN = 40;
     var bubble = 1;

     switch (key) {
         case ARRUP:
             this.changeHighlight(key);
             bubble = 0;
             break;
         case ARRDN:
             this.changeHighlight(key);
             bubble = 0;
             break;
     }
     return bubble;
 };

 base.ajlist.prototype.onKeyUp = function (ev) {
     var key = (window.event) ? window.event.keyCode : ev.keyCode;
     var ARRUP = 38;
     var ARRDN = 40;
     var bubble = 1;

     switch (key) {
         default:
             this.getSuggestions(this.fld.value);
     }
     
     return bubble;
 };

 base.ajlist.prototype.getSuggestions = function (val) {
     // if input stays the same, do nothing
     if (val == this.sInp)
         return 0;
     if (val == """")
     // kill list
         base.DOM.remE(this.idAs);
     this.sInp = val;
     // input length is less than the min required to trigger a request
     // do nothing
     if (val.length < this.oP.minchars) {
         this.aSug = [];
         this.nInpC = val.length;
         return 0;
     }
     var ol = this.nInpC; // old length
     this.nInpC = val.length ? val.length : 0;
     // if caching enabled, and user is typing (ie. length of input is increasing)
     // filter results out of aSuggestions from last request
     var l = this.aSug.length;
     if (this.nInpC > ol && l && l < this.oP.maxentries && this.oP.cache) {
         var arr = [];
         for (var i = 0; i < l; i++) {
             if (this.aSug[i].value.substr(0, val.length).toLowerCase() == val.toLowerCase())
                 arr.push(this.aSug[i]);
         }
         this.aSug = arr;

         this.createList(this.aSug);
         return false;
     }
     else
     // do new request
     {
         var pointer = this;
         var input = this.sInp;
         clearTimeout(this.ajID);
         this.ajID = setTimeout(function () { pointer.doAjaxRequest(input) }, this.oP.delay);
     }
     return false;
 };

 base.ajlist.prototype.doAjaxRequest = function (input) {
     // check that saved input is still the value of the field
     if (input != this.fld.value)
         return false;

     var pointer = this;

     // create ajax request
     if (typeof (this.oP.script) == ""function"")
         var url = this.oP.script(encodeURIComponent(this.sInp));
     else
         var url = this.oP.script + this.oP.varname + ""="" + encodeURIComponent(this.sInp);

     if (!url)
         return false;

     var meth = this.oP.meth;
     var input = this.sInp;

     var onSuccessFunc =
		function (req) {
		    pointer.ResetLoading();
		    pointer.setSuggestions(req, input);
		};
     var onErrorFunc =
		function (status) {
		    pointer.ResetLoading();
		};

     var myAjax = new base.Ajax();
     myAjax.makeRequest(""");
            // onKeyDown moves the highlight on Up and Down; onKeyPress applies the highlighted
            // value on Enter and clears the list on Escape. onKeyUp passes every key, arrows
            // included, to getSuggestions, which ignores unchanged input and drops the list when
            // the input is empty. With cache on and the input growing from fewer than maxentries
            // results, it filters the old suggestions locally by prefix. Otherwise it restarts the
            // delay timer, so typing 'a', 'b', 'c' 300ms apart with delay 900 sends one request,
            // for 'abc'. doAjaxRequest drops the call if the field changed meanwhile and posts the
            // input as q.
            @__w.Write(LS.General.PathPrefix());
            // meth is honoured only in the ActiveX branch of makeRequest; the native branch opens
            // a GET. ParseResponse reads the response text as XML (ActiveX parser first, DOMParser
            // as fallback, null if both throw) and turns each <r> record into a suggestion: l
            // becomes value, e info, i image, and t and s are passed back. Every record needs all
            // five child elements, since sdom[0] is read without a check. t and s are assigned
            // without var, so an empty element keeps the previous record's value. setSuggestions
            // discards a reply whose input no longer matches the field and names the list 'as_'
            // plus the field id.
            @__w.Write(@"autosuggest.aspx?q="" + encodeURIComponent(input), meth, onSuccessFunc, onErrorFunc);
 };

 base.ajlist.prototype.ResetLoading = function () {
 }

 base.ajlist.prototype.ParseResponse = function (req) {
     // Perform AJAX response action
     var xml = req.responseXML;
     xml = req.responseText;
     // traverse xml
     // XML dom is required to parse the response
     try //Internet Explorer
	{
         xmlDoc = new ActiveXObject(""Microsoft.XMLDOM"");
         xmlDoc.async = ""false"";
         xmlDoc.loadXML(xml);
     }
     catch (e) {
         try // Firefox, Mozilla, Opera, etc.
		{
             parser = new DOMParser();
             xmlDoc = parser.parseFromString(xml, ""text/xml"");
         }
         catch (e) {
             return null;
         }
     }
     xml = xmlDoc;
     // Get records with <r>
     var list = xml.getElementsByTagName('r');
     // Populate the list
     for (i = 0; i < list.length; i++) {
         var image, name, desc;
         image = name = desc = """";

         sdom = list[i].getElementsByTagName(""t"");
         if (sdom[0].childNodes.length > 0) {
             t = sdom[0].childNodes[0].nodeValue;
         }


         sdom = list[i].getElementsByTagName(""i"");
         if (sdom[0].childNodes.length > 0) {
             image = sdom[0].childNodes[0].nodeValue;
         }

         sdom = list[i].getElementsByTagName(""s"");
         if (sdom[0].childNodes.length > 0) {
             s = sdom[0].childNodes[0].nodeValue;
         }
         sdom = list[i].getElementsByTagName(""l"");
         if (sdom[0].childNodes.length > 0) {
             name = sdom[0].childNodes[0].nodeValue;
         }

         sdom = list[i].getElementsByTagName(""e"");
         if (sdom[0].childNodes.length > 0) {
             desc = sdom[0].childNodes[0].nodeValue;
         }
         // Add this details to the map to show and pass it back to caller
         this.aSug.push(
			{
			    'id': i,
			    'value': name,
			    'info': desc,
			    'image': image, // Follwing are just for passing params back
			    't': t,
			    'i': image,
			    's': s,
			    'l': name,
			    'e': desc
			}
		);
     }
 }

 base.ajlist.prototype.setSuggestions = function (req, input) {
     // if field input no longer matches what was passed to the request
     // don not show the suggestions
     if (input != this.fld.value)
         return false;
     // Clear existing list
     this.aSug = [];
     this.ParseResponse(req);
     this.idAs = ""as_"" + this.fld.id;
     this.createList(this.aSug);
 };

 base.ajlist.prototype.createList = function (arr) {
     var pointer = this;
     // get rid of old list
     // and clear the list removal timeout
     base.DOM.remE(this.idAs);
     this.killTimeout();
     // if no results, and shownoresults is false, do nothing
     if (arr.length == 0 && !this.oP.shownoresults)
         return false;
     // create holding div
     var div = base.DOM.cE(""div"", { id: this.idAs, className: this.oP.className });
     // create and populate ul
     var ul = base.DOM.cE(""ul"", { id: ""as_ul"" });
     // loop throught arr of suggestions
     // creating an LI element for each suggestion
     for (var i = 0; i < arr.length; i++) {
         // format output with the input enclosed in a EM element
         // (as HTML, not DOM)
         var val = htmlEncode(arr[i].value);
          this.sInp = htmlEncode(this.sInp);
         var st = val.toLowerCase().indexOf(this.sInp.toLowerCase());
      
         var output = val.substring(0, st) + ""<em>"" + val.substring(st, st + this.sInp.length) + ""</em>"" + val.substring(st + this.sInp.length);
         var span = base.DOM.cE(""span"", {}, output, true);
         if (arr[i].info == """") {
             arr[i].info = "" ""; //Don't eliminate empty row to make the
             // row height same
         }
         if (arr[i].info != """") {
             var br = base.DOM.cE(""br"", {});
             span.appendChild(br);
             if (arr[i].info != ""."") {
                 var small = base.DOM.cE(""small"", {}, arr[i].info);
                 span.appendChild(small);
             }
         }

         var a = base.DOM.cE('a', { href: '");
            // createList rebuilds the list from scratch. The typed text is wrapped in <em> at its
            // first case-insensitive match: value 'Server01' with input 'ver' gives
            // 'Ser<em>ver</em>01'. An empty info becomes a blank so every row keeps two lines;
            // info '.' keeps the line break but shows no text. Each entry links to goto.aspx with
            // s, t and l query values, each empty when absent.
            @__w.Write(LS.General.PathPrefix());
            // The link content becomes a table with a 24px icon taken from imageBase plus image,
            // and a.name is the 1-based position that iHigh uses. The list sits under the field at
            // its width and removes itself after timeout ms; that timer pauses while the pointer
            // is over the list and restarts at 2000ms when it leaves. changeHighlight clamps to
            // 1..item count: with 3 items, Down from 3 stays at 3 and Up from 0 gives 1.
            // clearSuggestions fades through Fader, which steps every 50ms and calls back when
            // elapsed time equals the duration: 1 to 0 over 250ms gives 0.8, 0.6, 0.4, 0.2, 0.
            @__w.Write(@"goto.aspx?s=' + (arr[i].s === undefined ? '' : arr[i].s) + '&t=' + (arr[i].t === undefined ? '' : arr[i].t) + '&l=' + (arr[i].name === undefined ? '' : arr[i].name) });
         var iDiv = base.DOM.cE(""div"", { className: ""image"" });
         iDiv.style.backgroundImage = ""url('"" + this.oP.imageBase + arr[i].image + ""')"";
         var rDiv = base.DOM.cE(""div"", { className: ""right"" });
         rDiv.appendChild(span);
         a.appendChild(iDiv);
         a.appendChild(rDiv);
         var hc = ""<table width=100% height=24><tr><td width=24 height=24>"";
         hc += ""<div style=\""background: url('"" + this.oP.imageBase + arr[i].image + ""') no-repeat right top;width: 24px; height:24px;"";
         hc += ""\""></td><td>"" + span.innerHTML + ""</td></tr></table>"";
         a.innerHTML = hc;
         // Set link params
         a.name = i + 1;
         a.onclick = function () {
             pointer.setHighlightedValue();
             document.forms[0].submit();
             return false;

         };
         a.onmouseover = function () { pointer.setHighlight(this.name); };
         // Create list ele
         var li = base.DOM.cE(""li"", {});
         if (i == arr.length - 1)
             li.style.border = ""0px"";
         li.appendChild(a);
         ul.appendChild(li);
     }

     // no results
     if (arr.length == 0 && this.oP.shownoresults) {
         var li = base.DOM.cE(""li"", { className: ""as_warning"" }, this.oP.noresults);
         ul.appendChild(li);
     }

     div.appendChild(ul);
     // get position of target textfield
     // position holding div below it
     // set width of holding div to width of field
     var pos = base.DOM.getPos(this.fld);
     // in IE shift is required
     var browser = navigator.appName;
     if (browser == ""Microsoft Internet Explorer"")
         pos.x -= 10;
     div.style.left = pos.x + ""px"";
     div.style.top = (pos.y + this.fld.offsetHeight + this.oP.offsety) + ""px"";
     div.style.width = this.fld.offsetWidth + ""px"";
     // set mouseover functions for div
     // when mouse pointer leaves div, set a timeout to remove the list after an interval
     // when mouse enters div, kill the timeout so the list won't be removed
     div.onmouseover = function () { pointer.killTimeout() };
     div.onmouseout = function () { pointer.resetTimeout() };
     // add DIV to document
     document.getElementsByTagName(""body"")[0].appendChild(div);
     // currently no item is highlighted
     this.iHigh = 0;
     // remove list after an interval
     var pointer = this;
     this.toID = setTimeout(function () { pointer.clearSuggestions() }, this.oP.timeout);
 };

 base.ajlist.prototype.changeHighlight = function (key) {
     var list = base.DOM.gE(""as_ul"");
     if (!list)
         return false;

     var n;

     if (key == 40)
         n = this.iHigh + 1;
     else if (key == 38)
         n = this.iHigh - 1;
     if (n > list.childNodes.length)
         n = list.childNodes.length;
     if (n < 1)
         n = 1;

     this.setHighlight(n);
 };

 base.ajlist.prototype.setHighlight = function (n) {
     var list = base.DOM.gE(""as_ul"");
     if (!list)
         return false;

     if (this.iHigh > 0)
         this.clearHighlight();

     this.iHigh = Number(n);
     list.childNodes[this.iHigh - 1].className = ""as_highlight"";
     this.killTimeout();
 };

 base.ajlist.prototype.clearHighlight = function () {
     var list = base.DOM.gE(""as_ul"");
     if (!list)
         return false;

     if (this.iHigh > 0) {
         list.childNodes[this.iHigh - 1].className = """";
         this.iHigh = 0;
     }
 };

 base.ajlist.prototype.setHighlightedValue = function () {
     if (this.iHigh) {
         this.sInp = this.fld.value = this.aSug[this.iHigh - 1].value;

         // move cursor to end of input (safari)
         this.fld.focus();
         if (this.fld.selectionStart)
             this.fld.setSelectionRange(this.sInp.length, this.sInp.length);
     }
     // pass selected object to callback function, if exists
     if (typeof (this.oP.callback) == ""function"") {
         if ((this.iHigh - 1) != -1) {
             this.oP.callback(this.aSug[this.iHigh - 1]);
         }
         else {
             this.oP.callback(null);
         }
     }
     if (this.iHigh)
         this.clearSuggestions();
 };

 base.ajlist.prototype.killTimeout = function () {
     clearTimeout(this.toID);
 };

 base.ajlist.prototype.resetTimeout = function () {
     clearTimeout(this.toID);
     var pointer = this;
     this.toID = setTimeout(function () { pointer.clearSuggestions() }, 2000);
 };
 base.ajlist.prototype.clearSuggestions = function () {

     this.killTimeout();
     this.iHigh = -1;
     var ele = base.DOM.gE(this.idAs);
     var pointer = this;
     if (ele) {
         var fade = new base.Fader(ele, 1, 0, 250, function () { base.DOM.remE(pointer.idAs) });
     }
 };

 // AJAX PROTOTYPE _____________________________________________

 if (typeof (base.Ajax) == ""undefined"")
     base.Ajax = {}; base.Ajax = function () {
         this.req = {};
         this.isIE = false;
     }; base.Ajax.prototype.makeRequest = function (url, meth, onComp, onErr) {

         if (meth != ""POST"")
             meth = ""GET"";

         this.onComplete = onComp;
         this.onError = onErr;

         var pointer = this;

         // branch for native XMLHttpRequest object
         if (window.XMLHttpRequest) {
             this.req = new XMLHttpRequest();
             this.req.onreadystatechange = function () { pointer.processReqChange() };
             this.req.open(""GET"", url, true);
             this.req.send(null);
             // branch for IE/Windows ActiveX version
         }
         else if (window.ActiveXObject) {
             this.req = new ActiveXObject(""Microsoft.XMLHTTP"");
             if (this.req) {
                 this.req.onreadystatechange = function () { pointer.processReqChange() };
                 this.req.open(meth, url, true);
                 this.req.send();
             }
         }
     };

 base.Ajax.prototype.processReqChange = function () {

     // only if req shows ""loaded""
     if (this.req.readyState == 4) {
         // only if ""OK""
         if (this.req.status == 200) {
             this.onComplete(this.req);
         } else {
             this.onError(this.req.status);
         }
     }
 };

 // DOM PROTOTYPE _____________________________________________

 if (typeof (base.DOM) == ""undefined"")
     base.DOM = {}; /* create element */
 base.DOM.cE = function (type, attr, cont, html) {
     var ne = document.createElement(type);
     if (!ne)
         return 0;

     for (var a in attr)
         ne[a] = attr[a];

     var t = typeof (cont);
     if (t == ""string"" && !html) {
         if (cont == "" "") {
             // Add blank if it is blank
             ne.innerHTML = ""&nbsp;"";
         }
         else
             ne.appendChild(document.createTextNode(cont));
     }
     else if (t == ""string"" && html) {
         ne.innerHTML = cont;
     }
     else if (t == ""object"")
         ne.appendChild(cont);

     return ne;
 }; /* get element */
 base.DOM.gE = function (e) {
     var t = typeof (e);
     if (t == ""undefined"")
         return 0;
     else if (t == ""string"") {
         var re = document.getElementById(e);
         if (!re)
             return 0;
         else if (typeof (re.appendChild) != ""undefined"")
             return re;
         else
             return 0;
     }
     else if (typeof (e.appendChild) != ""undefined"")
         return e;
     else
         return 0;
 }; /* remove element */
 base.DOM.remE = function (ele) {
     var e = this.gE(ele);

     if (!e)
         return 0;
     else
         e.outerHTML = ""  "";
     try {
         if (e.parentNode.removeChild(e))
             return true;
         else
             return 0;
     }
     catch (err) {
         return 0;
     }
 }; /* get position */
 base.DOM.getPos = function (e) {
     var e = this.gE(e);

     var obj = e;

     var curleft = 0;
     if (obj.offsetParent) {
         while (obj.offsetParent) {
             curleft += obj.offsetLeft;
             obj = obj.offsetParent;
         }
     }
     else if (obj.x)
         curleft += obj.x;

     var obj = e;

     var curtop = 0;
     if (obj.offsetParent) {
         while (obj.offsetParent) {
             curtop += obj.offsetTop;
             obj = obj.offsetParent;
         }
     }
     else if (obj.y)
         curtop += obj.y;

     return { x: curleft, y: curtop };
 };

 // FADER PROTOTYPE 
 base.Fader = {};

 base.Fader = function (ele, from, to, fadetime, callback) {
     if (!ele)
         return 0;

     this.e = ele;

     this.from = from;
     this.to = to;

     this.cb = callback;

     this.nDur = fadetime;

     this.nInt = 50;
     this.nTime = 0;

     var p = this;
     this.nID = setInterval(function () { p._fade() }, this.nInt);
 };
 base.Fader.prototype._fade = function () {
     this.nTime += this.nInt;

     var ieop = Math.round(this._tween(this.nTime, this.from, this.to, this.nDur) * 100);
     var op = ieop / 100;

     if (this.e.filters) // internet explorer
     {
         try {
             this.e.filters.item(""DXImageTransform.Microsoft.Alpha"").opacity = ieop;
         } catch (e) {
             // If it is not set initially, the browser will throw an error.  This will set it if it is not set yet.
             this.e.style.filter = 'progid:DXImageTransform.Microsoft.Alpha(opacity=' + ieop + ')';
         }
     }
     else // other browsers
     {
         this.e.style.opacity = op;
     }


     if (this.nTime == this.nDur) {
         clearInterval(this.nID);
         if (this.cb != undefined)
             this.cb();
     }
 }; base.Fader.prototype._tween = function (t, b, c, d) {
     return b + ((c - b) * (t / d));
 };


 // hover box

 // variable to have cancel timer
 var ct;
 // Timer for closing the popup div
 var popup_close_time = 100;
 // mouse hover wait time to fire AJAX timer
 var popup_hover_wait_time = 40;
 var pcancel = false;
 var popup_dont_show = false;
 var popup_div_id = ""#load"";
 var popup_ajax_pane = ""#ac"";
 var popup_selector = "".popup"";
 var popup_ajax_url = """);
            // Hover popup settings: the asset popup loads 40ms after the pointer enters a .popup
            // element and closes 100ms after it leaves. #load is the popup box and #ac the pane
            // its content is loaded into. dclear schedules that close in the shared ct timer,
            // which entering either the element or the popup cancels.
            @__w.Write(LS.General.PathPrefix());
            // The hovered element's rel, URI-encoded, completes this URL. LoadHoverPopup removes
            // earlier mouseenter handlers for .popup before adding its own. The anchor width is
            // the parent's unless that exceeds 270px. After loading, eight placements are tried in
            // order and the first that fits the window wins. With the element at x 100, 80px wide,
            // a 300px popup and a 1200px window, 100 + 80 + 15 + 300 = 495 < 1200, so the popup
            // goes right at left 195 if it also fits vertically. On a page taller than the window,
            // entering the popup outside Chrome freezes page scrolling with the noscroll class
            // until the pointer leaves.
            @__w.Write(@"hoverasset.aspx?comp="";
 // Refresh time for ajax div
 var refresh_time = 15000;

 function dclear() {
     // Cancel popup window
     ct = setTimeout(function () {
         // Clear ajax content
         $(popup_ajax_pane).html("""");
         // Hide popup div
         $(popup_div_id).hide();
     }, popup_close_time);
 }

 // Set all init functions



 $(document).ready(function (parameters) {

     LoadHoverPopup();
 });



 //popup function

 function LoadHoverPopup() {


      $(document).off(""mouseenter"",popup_selector);
     $(document).off(""mouseenter"",popup_selector);



     var timer = 0;
     $(document).on(""mouseenter"",popup_selector,
        function () {

            if(!popup_dont_show)
             {
                pcancel = false;
                // cache current object
                var t = $(this);
                var pelewidth = t.parent().css('width') === undefined || t.parent().css('width') === '' ? t.width() : t.parent().width();
                if(pelewidth > 270) pelewidth = t.width();
                var pp = $(popup_ajax_pane);
                // get the offset            --> //FROM Window, not parent!!! (.position())
                var off = (t.parent().children().length != 1 || t.parent().css('width') === undefined || t.parent().css('width') === '') ? t.offset() : t.parent().offset();
                if($.browser.chrome ) {
                    if(t.parent().css('zoom') != 1) off = {left: parseInt(parseInt(t.offset().left) * t.parent().css('zoom')), top: parseInt(parseInt(t.offset().top) * t.parent().css('zoom'))}
                    if(t.parent().parent().css('zoom') != 1) off = {left: parseInt(parseInt(t.offset().left) * t.parent().parent().css('zoom')), top: parseInt(parseInt(t.offset().top) * t.parent().parent().css('zoom'))}
                    if(t.parent().parent().parent().css('zoom') != 1) off = {left: parseInt(parseInt(t.offset().left) * t.parent().parent().parent().css('zoom')), top: parseInt(parseInt(t.offset().top) * t.parent().parent().parent().css('zoom'))}
                }
                // compute top and left value
                var left = off.left + pelewidth + 5;
                var top = off.top + t.height() / 2;
                // Kill any previos request
                clearTimeout(ct);
                // Get the parameter from the object rel tag
                var param = encodeURIComponent(t.attr(""rel""));

                timer = setTimeout(
                    function () {

                        pp.load(popup_ajax_url + param,
                            function () {
                                
                                var doc = $(document);
                                var popup = $(popup_div_id);

                                var elementX = off.left;
                                var elementY = off.top;
                                var elementHeight = t.height();
                                var elementWidth = pelewidth;
                                var scrollTop = doc.scrollTop();
                                var scrollLeft = doc.scrollLeft();
                
                                var windowHeight = $(window).height();
                                var windowWidth = $(window).outerWidth();
                                var popupWidth = popup.outerWidth();
                                var popupHeight = popup.outerHeight();
                                
                                var gap = 15;
                                var arrowOnTopShift = 22;        //shift to position popuparrow next to a small element
                                var arrowOnBottomShift = popupHeight - (popupHeight * 0.06) - 10;
             
                                var arrowOnLeftShift = 22;        //shift to position popuparrow next to a small element
                                var arrowOnRightShift = 212;
                                popup.removeClass(""leftTopArrow"").removeClass(""rightTopArrow"").removeClass(""bottomLeftArrow"").removeClass(""topLeftArrow"").removeClass(""leftBottomArrow"").removeClass(""rightBottomArrow"").removeClass(""bottomRightArrow"").removeClass(""topRightArrow"");  //reset arrow

                                if((elementX - scrollLeft + elementWidth + gap + popupWidth) < windowWidth && (elementY - scrollTop + popupHeight - arrowOnTopShift) < windowHeight && (elementY - scrollTop - arrowOnTopShift) > 0){ //position right, arrow on top
                                    left = elementX - scrollLeft + elementWidth + gap;
                                    top = elementY - scrollTop - arrowOnTopShift;
                                    popup.addClass(""leftTopArrow"")
                                } else if((elementX - scrollLeft - gap - popupWidth) > 0 && (elementY - scrollTop + popupHeight - arrowOnTopShift) < windowHeight && (elementY - scrollTop - arrowOnTopShift) > 0){                   //position left, arrow on top
                                    left = elementX - scrollLeft- gap - popupWidth;
                                    top = elementY - scrollTop - arrowOnTopShift;
                                    popup.addClass(""rightTopArrow"")
                                } else if((elementY - scrollTop- gap - popupHeight) > 0 && (elementX  - scrollLeft + popupWidth - arrowOnLeftShift) < windowWidth && (elementX - scrollLeft - arrowOnLeftShift) > 0){                    //position top, arrow on left
                                    top = elementY - scrollTop - gap - popupHeight;
                                    left = elementX - scrollLeft - arrowOnLeftShift;
                                    popup.addClass(""bottomLeftArrow"")
                                } else if ((elementY - scrollTop + elementHeight + gap + popupHeight) < windowHeight  && (elementX - scrollLeft + popupWidth - arrowOnLeftShift) < windowWidth && (elementX - scrollLeft - arrowOnLeftShift) > 0){ //position bottom, arrow on left
                                    top = elementY - scrollTop+ elementHeight + gap;
                                    left = elementX - scrollLeft - arrowOnLeftShift;
                                    popup.addClass(""topLeftArrow"")
                                }else if((elementX - scrollLeft + elementWidth + gap + popupWidth) < windowWidth && (elementY - scrollTop + popupHeight - arrowOnBottomShift) < windowHeight && (elementY - scrollTop - arrowOnBottomShift) > 0){ //position right, arrow on bottom
                                    left = elementX - scrollLeft + elementWidth + gap;
                                    top = elementY - scrollTop - arrowOnBottomShift;
                                    popup.addClass(""leftBottomArrow"")
                                } else if((elementX - scrollLeft - gap - popupWidth) > 0 && (elementY - scrollTop + popupHeight - arrowOnBottomShift) < windowHeight && (elementY - scrollTop - arrowOnBottomShift) > 0){                   //position left, arrow on bottom
                                    left = elementX - scrollLeft- gap - popupWidth;
                                    top = elementY - scrollTop - arrowOnBottomShift;
                                    popup.addClass(""rightBottomArrow"")
                                } else if((elementY - scrollTop- gap - popupHeight) > 0 && (elementX  - scrollLeft + popupWidth - arrowOnRightShift) < windowWidth && (elementX - scrollLeft - arrowOnRightShift) > 0){                    //position top, arrow on right
                                    top = elementY - scrollTop - gap - popupHeight;
                                    left = elementX - scrollLeft - arrowOnRightShift;
                                    popup.addClass(""bottomRightArrow"")
                                } else if ((elementY - scrollTop + elementHeight + gap + popupHeight) < windowHeight  && (elementX - scrollLeft + popupWidth - arrowOnRightShift) < windowWidth && (elementX - scrollLeft - arrowOnRightShift) > 0){ //position bottom, arrow on right
                                    top = elementY - scrollTop+ elementHeight + gap;
                                    left = elementX - scrollLeft - arrowOnRightShift;
                                    popup.addClass(""topRightArrow"")
                                }

                                // Set the new position and show it
                                if (pcancel == false) {
                                    popup.hide().css({ ""left"": left , ""top"": top }).show();


                                }
                            });
                    }, popup_hover_wait_time);
             }
        });

    $(document).on(""mouseleave"",popup_selector,
	function () {
	    // Mouser out even, cancel the request if pending
	    pcancel = true;
	    clearTimeout(timer);
	    dclear();
	}
);
     // Keep the popup till mouser is over the popup window
    var oldReptitleMarginTop = 0;
     $(document).on(""mouseenter"",popup_div_id,
	function () {
	    pcancel = false;
	    clearTimeout(ct);
        if ($(document).height() > $(window).height()) {
            if(!$.browser.chrome && $('#fastactionsbar').length == 0) {
                var scrollTop = ($('html').scrollTop()) ? $('html').scrollTop() : $('body').scrollTop(); // Works for Chrome, Firefox, IE...
                $('html').addClass('noscroll').css('top',-scrollTop);
                $('#assetMenuLeft, .menuleft').css('margin-top', scrollTop + 'px');
                $('#SelectServerTab').css('margin-top', scrollTop + 'px'); 
                var reptitleMarginTop = $('#reptitle').css('margin-top');
                oldReptitleMarginTop = reptitleMarginTop === undefined ? 0 : parseInt(reptitleMarginTop);
                $('#reptitle').css('margin-top', (scrollTop + oldReptitleMarginTop) + 'px');    
                $('body').css('overflow-y', 'hidden');   
                // helpdesk fix
                $('#fastactionsbar').prev().css('top', $('.grtop').height() + 'px');   
                if($('#fastactionsbar').length > 0) $('html').css('overflow-y', 'visible');
            }
        }
	});
     $(document).on(""mouseleave"",popup_div_id,
	function () {
	    pcancel = true;
	    dclear();
        if(!$.browser.chrome && $('#fastactionsbar').length == 0) {
            var scrollTop = parseInt($('html').css('top'));
            $('html').removeClass('noscroll');
            $('html,body').scrollTop(-scrollTop); 
            $('body').css('overflow-y', '');  
            $('#assetMenuLeft, .menuleft').css('margin-top', '');
            $('#SelectServerTab').css('margin-top', '0px'); 
            $('#reptitle').css('margin-top', oldReptitleMarginTop + 'px');
            // helpdesk fix
            $('#fastactionsbar').prev().css('top', '');   
            $('html').css('overflow-y', '');
        }
	});
}

function runApp(methodid, actionid, assetid, userdomain, username, ask) {
    $.post('");
            // runApp asks the server for the action's command line, posting the method, action,
            // asset and user values. The JSON reply holds the command in Emsg, or sets Error and
            // puts the message in Emsg. ask must be the string 'true' to get a confirmation; any
            // other value runs the command at once.
            @__w.Write(LS.General.PathPrefix());
            // initExtension injects a script from the extension's own URL. If it loads, the
            // command is sent with window.postMessage in an object tagged with the application
            // name. If it fails to load, options.onerror runs, or, without one, the browser
            // configuration popup opens.
            @__w.Write(@"GlobalActions.aspx?action=getaction', {methodid: methodid, actionid: actionid, assetid: assetid, userdomain: userdomain, username: username}, function(act) {
        var act = JSON.parse(act);
        if(act.Error) CustomAlert(act.Emsg, """", ""error"");
        else {
            if (ask == ""true"") {
                CustomConfirmdialog(""Do you want to run : "" + ""'"" + act.Emsg + ""'?"", function (data) {
                    if (data) {
                        runAppGo(act.Emsg);
                    }
                });
            }
            else runAppGo(act.Emsg);   
        }
    });
}

var initExtension = function (ExtName, ExtID, par, options) {
    var s = document.createElement('script');
    s.onload = function () { window.postMessage({""application"" : ""RalvoRix"", ""command"" : par}, ""*""); };
    s.onerror = function () { 
                    if(options && options.onerror){
                        options.onerror(); 
                    } else{
                        Standardpopup('");
            // Configuration page for Chrome, shown when the extension script could not load and no
            // onerror was given.
            @__w.Write(LS.General.PathPrefix());
            // runAppGo chooses how to run the command. The Edge test has to come first: a legacy
            // Edge user agent also contains 'chrome' and would otherwise take the extension path.
            // Edge is only shown the configuration page.
            @__w.Write(@"ConfigurePlugin.aspx?br=ch', 'Browser configuration issue', undefined, ""700px"");
                    }
                };
    s.src = 'chrome-extension://' + ExtID + '/js/version.js';
    document.body.appendChild(s);
}

function runAppGo(par) {
    var ie = false;
    var ieFailed = false;
    if ($.browser.msie) ie = true;
    if(!!navigator.userAgent.match(/Trident\/7\./)) ie= true; //IE11 fix
            
    if(/edge/.test(navigator.userAgent.toLowerCase())) {
        Standardpopup('");
            @__w.Write(LS.General.PathPrefix());
            // IE, detected through $.browser.msie or a Trident/7 user agent for IE 11, runs the
            // command through the WScript.shell ActiveX object. When creating that object throws,
            // the custom actions setup page is shown instead and nothing runs.
            @__w.Write(@"ConfigurePlugin.aspx?br=edge', 'Browser configuration issue');
    }
    else if (ie)
    {
        try {
            var shell = new ActiveXObject(""WScript.shell"");
        } catch(e) {
            Standardpopup('");
            @__w.Write(LS.General.PathPrefix());
            // shell.run(par, 1, 1) runs the command in a normal window and waits for it. A failure
            // carries a negative HRESULT in e.number, which decimalToHexString turns into the
            // unsigned hex the cases match: -2147024894 gives 4294967296 - 2147024894 =
            // 2147942402, '80070002', shown as 'File not found.'. Codes without a case show as
            // 'Errorcode: ' plus the hex. Other browsers try, in order, the Chrome extension (a
            // second id if the first fails), postMessage when #FFExtension exists,
            // window.ralvorixplugin.execute, and pluginobj.runApp.
            @__w.Write(@"ConfigureCustomActions.aspx', 'Browser configuration issue', undefined, ""700px"");
            ieFailed = true;
        }
        if (!ieFailed) {
            try {
                shell.run(par, 1, 1);
            } catch(e) {
                    switch (decimalToHexString(e.number)) {
                    case ""80070002"":
                        CustomError(""File not found.<br></br><div style=\""color:red;\"">"" + par + ""</div>"");
                        break;
                    case ""80070005"":
                        CustomError(""Access is denied.<br></br><div style=\""color:red;\"">"" + par + ""</div>"");
                        break;
                    case ""800700D8"":
                        CustomError(""The executable file is corrupt and cannot be executed.<br></br><div style=\""color:red;\"">"" + par + ""</div>"");
                        break;
                    case ""80070003"":
                        CustomError(""Path not found.<br></br><div style=\""color:red;\"">"" + par + ""</div>"");
                        break;
                    case ""80070035"":
                        CustomError(""The network path cannot be found.<br></br><div style=\""color:red;\"">"" + par + ""</div>"");
                        break;
                    case ""80070043"":
                        CustomError(""The network name cannot be found.<br></br><div style=\""color:red;\"">"" + par + ""</div>"");
                        break;
                    case ""80070055"":
                        CustomError(""The local device name is already in use.<br></br><div style=\""color:red;\"">"" + par + ""</div>"");
                        break;
                    case ""8007007B"":
                        CustomError(""The filename, directory or volume is incorrect.<br></br><div style=\""color:red;\"">"" + par + ""</div>"");
                        break;
                    case ""800704B0"":
                        CustomError(""The specified device name is invalid.<br></br><div style=\""color:red;\"">"" + par + ""</div>"");
                        break;
                    case ""800704B3"":
                        CustomError(""No network provider accepted the given network path.<br></br><div style=\""color:red;\"">"" + par + ""</div>"");
                        break;
                    case ""800704CA"":
                        CustomError(""EThis network connection does not exist.<br></br><div style=\""color:red;\"">"" + par + ""</div>"");
                        break;
                    case ""800704CF"":
                        CustomError(""The network location cannot be reached.<br></br><div style=\""color:red;\"">"" + par + ""</div>"");
                        break;
                    case ""800704CF"":
                        CustomError(""The network location cannot be reached.<br></br><div style=\""color:red;\"">"" + par + ""</div>"");
                        break;
                    case ""800A0046"":
                        CustomError(""Permission denied.<br></br><div style=\""color:red;\"">"" + par + ""</div>"");
                        break;
                    case ""800700C1"":
                        CustomError(""The executable file is corrupt and cannot be executed.<br></br><div style=\""color:red;\"">"" + par + ""</div>"");
                        break;
                    default:
                        CustomError(""Errorcode: "" + decimalToHexString(e.number) + ""<br></br><div style=\""color:red;\"">"" + par + ""</div>"");
                    }
                }
        }
    }else {
        try {
            if(/chrome/.test(navigator.userAgent.toLowerCase())) {
                initExtension('RalvoRix Shell Execute', 'PRIMARY_EXTENSION_ID', par, {onerror: function(){initExtension('RalvoRix Shell Execute', 'FALLBACK_EXTENSION_ID', par)}})
            }
            else 
            {
                if(document.getElementById('FFExtension'))
                {
                    window.postMessage({""application"" : ""RalvoRix"", ""command"" : par}, ""*"");
                }
                else
                {
                    if (window.ralvorixplugin)
                    {
                        window.ralvorixplugin.execute(par);
                    } 
                    else 
                    {
                        pluginobj.runApp(par);
                    }
                }
            }
        }
        catch(e) { 
            var browser = 'na';
            if(!/webkit/.test(navigator.userAgent.toLowerCase()) && /mozilla/.test(navigator.userAgent.toLowerCase())) browser = 'ff';
            else if(/chrome/.test(navigator.userAgent.toLowerCase())) browser = 'ch';
            if (browser != 'na') Standardpopup('");
            // Any exception on the non-IE path opens the configuration page for Firefox ('ff',
            // Mozilla without WebKit) or Chrome ('ch'); other browsers get an error alert.
            @__w.Write(LS.General.PathPrefix());
            // decimalToHexString adds 2^32 only to negative numbers; positive numbers print as
            // plain upper-case hex. redirect navigates to a fixed external help page. WidgetLoaded
            // counts calls in the global widgetLoadedCount against widCount and, while within that
            // count, binds a click on .widgetTestDialog that passes the link's href to
            // ShowDialogWidget. DeleteWidget confirms first, then POSTs DeleteWidgets with the ID
            // read from the widget box's xml:lang attribute.
            @__w.Write(@"ConfigurePlugin.aspx?br=' + browser, 'Browser configuration issue', undefined, ""700px"");
            else CustomAlert(""This action cannot be performed on this browser."", """", ""error"");
        }
    }
}

function decimalToHexString(number) {
    if (number < 0) {
        number = 0xFFFFFFFF + number + 1;
    }

    return number.toString(16).toUpperCase();
}

function redirect() {
    window.location = 'http://www.product.example/kb/customactions.aspx';
}

     function WidgetLoaded(WidgetDivID) {
            if (++widgetLoadedCount <= widCount) {
                $("".widgetTestDialog"").click(function(e) {
                    ShowDialogWidget($(this).attr(""href""), ""Widget-test"");

                    e.preventDefault();
                    alert($(this).attr(""href""));
                    widgetLoadedCount = 0;
                    return false;
                });
            }

        }

        function DeleteWidget(obj) {
            CustomConfirmdialog('Are you sure you want to delete this widget?', function (data) {
                if (data) {
                    var $portlet = $(obj).parents('.dragbox');
                    $.post('");
            // The box is removed only when the server answers, but widCount drops and RefreshGUI
            // runs at once. RefreshGUI shows the add-widgets header when the count is 0 or less.
            @__w.Write(LS.General.PathPrefix());
            // Tab navigates to the URL in the element's lang attribute; SaveTabs only returns
            // false. This htmlEncode is overridden by the later declaration of the same name,
            // which is the one every caller gets. escapeHtml turns 'a<b/c' into 'a&lt;b&#x2F;c'.
            // fixedEncodeURIComponent also encodes ! ' ( ) and *, so "it's*" becomes 'it%27s%2A'.
            // An .infoImageBalloon's rel holds a one-character type and then the balloon HTML. The
            // balloon goes 40px right of the icon unless that passes the window edge, in which
            // case it goes to the left, and it is lifted when it would pass the bottom.
            @__w.Write(@"WidgetHandler.ashx', { MethodName: 'DeleteWidgets', ID: $portlet.attr('xml:lang') }, function(data) {
                        $portlet.remove();
                    });
                    widCount--;
                    RefreshGUI();
                }
            });
        }

        function EditWidget(obj) {
            $(obj).parents('.dragbox').find('.editpanel').toggle();
            $(obj).parents('.dragbox').find('.editpanel').find('input').first().focus();
        }

        function ShowWidgets() {
            if (!$('.pageHeader').is("":visible"")) $('.pageHeader').toggle();
        }

        function AddWidgetsToggle() {
            $('.pageHeader').toggle();
            if ($('.pageHeader').is("":visible"")) {
            
                $('.column').css('border', '0px');
                $('.column').css('margin', '0px');

            } else {

                $('.column').css('border', '0px');
                $('.column').css('margin', '0px');
            }
        }

        function RefreshGUI() {
            //If No Widgets => show Addwidgets
            if (widCount <= 0) ShowWidgets();
        }

/*////////////////////////////////
//
//      Tab Functions
//
*/
////////////////////////////////

         function Tab(obj) {
            window.location.href = $(obj).attr(""lang"");
        }



        function SaveTabs() {

            return false;
        }
        
        
        
        
        //VARIOUS FUNCTIONS
        
        
function htmlEncode(value){
  //create a in-memory div, set it's inner text(which jQuery automatically encodes)
  //then grab the encoded contents back out.  The div never exists on the page.
  return $('<div/>').text(value).html();
}

function htmlDecode(value){
  return $('<div/>').html(value).text();
}


window.entityMap = {
    ""&"": ""&amp;"",
    ""<"": ""&lt;"",
    "">"": ""&gt;"",
    '""': '&quot;',
    ""'"": '&#39;',
    ""/"": '&#x2F;'
  };

  function escapeHtml(string) {
    return String(string).replace(/[&<>""'\/]/g, function (s) {
      return window.entityMap[s];
    });
  }
  
function fixedEncodeURIComponent (str) {
  return encodeURIComponent(str).replace(/[!'()]/g, escape).replace(/\*/g, ""%2A"");
}

$(document).on('mouseover', '.infoImageBalloon', function(e) {
    var type = $(this).attr('rel').substring(0,1);
    $('#infoBalloon p').html($(this).attr('rel').substring(1,$(this).attr('rel').length));

    var position = $(this).offset();
    var left = ((position.left + $('#infoBalloon').width()) > $(window).width() ? position.left - 320 + (300 - parseInt($('#infoBalloon').width())) : position.left + 40) - parseInt($(window).scrollLeft());
    var top = position.top - $(window).scrollTop();
    top = top > 10 ? top - 10 : top;
    var toplifted = false;
    if (top + $('#infoBalloon').height() > $(window).height()) {
        top -= ($('#infoBalloon').height() - 30);
        toplifted = true;
    }

    if((position.left + $('#infoBalloon').width()) > $(window).width()) {
        $('#infoBalloon div').addClass('rbblue');
        $('#infoBalloon div').removeClass('lbblue');
        $('#infoBalloon div').css({'top':(top + 10 + (toplifted ? $('#infoBalloon').height() - 40 : 0)) + 'px','left':(left + 1 + parseInt($('#infoBalloon').width())) + 'px'});
    }
    else {
        if(type == 2) {
            left += $(this).width() - 35;
        }
        $('#infoBalloon div').addClass('lbblue');
        $('#infoBalloon div').removeClass('rbblue');
        $('#infoBalloon div').css({'top':(top + 10 + (toplifted ? $('#infoBalloon').height() - 40 : 0)) + 'px','left':(left - 15) + 'px'});
    }

    $('#infoBalloon').css({'top':top + 'px','left':left + 'px'});
    $('#infoBalloon').stop(true,true).hide().fadeIn(500, 'swing', function(){if(parseInt($('#infoBalloon').height()) < 30) $('#infoBalloon').height('30');});
});
            
$(document).on('mouseout', '.infoImageBalloon', function(e) {
    $('#infoBalloon').hide();
});

$(document).on('mouseleave', '#infoBalloon', function(e) {
    if(!$(this).hasClass('prevclosing')) $('#infoBalloon').stop(true,true).show().fadeOut({ duration: 300, queue: false }).slideUp(700, 'swing');
    else $('#infoBalloon').hide();
});

$(document).on('mouseover', '#infoBalloon', function(e) {
    if(!$(this).hasClass('prevclosing')) $('#infoBalloon').css('left', '-9999px').hide();
});

$(document).on('mouseover', '.infoImageBalloon2', function(e) {
    clearTimeout(window.tooltipTimeout);
    var type = $(this).attr('rel').substring(0,1);
    $('#infoBalloonImage p').html($(this).attr('rel').substring(1,$(this).attr('rel').length));
    var position = $(this).offset();
    var left = ((position.left + $('#infoBalloonImage').width()) > $(window).width() ? position.left - 320 + (300 - parseInt($('#infoBalloonImage').width())) : position.left + 40) - parseInt($(window).scrollLeft());
    var top = position.top - $(window).scrollTop();
    top = top > 10 ? top - 10 : top;
    var toplifted = false;
    
    if (top + $('#infoBalloonImage').height() > $(window).height()) {
        top -= ($('#infoBalloonImage').height() - 30);
        toplifted = true;
    }

    if((position.left + $('#infoBalloonImage').width()) > $(window).width()) {
        $('#infoBalloonImage div').addClass('rbblue');
        $('#infoBalloonImage div').removeClass('lbblue');
        $('#infoBalloonImage div').css({'top':(top + 10 + (toplifted ? $('#infoBalloonImage').height() - 40 : 0)) + 'px','left':(left + 1 + parseInt($('#infoBalloonImage').width())) + 'px'});
    }
    else {
        if(type == 2) {
            left += $(this).width() - 35;
        }
        $('#infoBalloonImage div').addClass('lbblue');
        $('#infoBalloonImage div').removeClass('rbblue');
        $('#infoBalloonImage div').css({'top':(top + 10 + (toplifted ? $('#infoBalloonImage').height() - 40 : 0)) + 'px','left':(left - 15) + 'px'});
    }
    $('#infoBalloonImage').height(""350px;"");
    $('#infoBalloonImage').css({'top':top + 'px','left':left + 'px','display':''});
    
    if(parseInt($('#infoBalloonImage').height()) < 30) $('#infoBalloonImage').height('30');
});
            
$(document).on('mouseout', '.infoImageBalloon2', function(e) {
    window.tooltipTimeout = setTimeout(function(){ 
                                $('#infoBalloonImage p').html('');
                                $('#infoBalloonImage').css('display','none'); 
                            }, 300);
});
                            
$(document).on('mouseover', '#infoBalloonImage', function(e) {      
    clearTimeout(window.tooltipTimeout);                  
});     
                            
$(document).on('mouseout', '#infoBalloonImage', function(e) {      
    clearTimeout(window.tooltipTimeout);   
    window.tooltipTimeout = setTimeout(function(){ 
                                $('#infoBalloonImage p').html('');
                                $('#infoBalloonImage').css('display','none'); 
                            }, 300);               
});                  

function CustomConfirmdialog(message, success, type, btn3, closeCallback, unorderedList) {
    if(message != '') {
        $(""#DialogLoaderCC"").remove();
        $(""body"").append(""<div id='DialogLoaderCC' style='min-width: 280px; min-height: 100px; z-index: 1002; max-width: 500px; padding: 22px;' ></div>"");
        var listHtml = '';
        if(unorderedList !== undefined) {
            listHtml = '<br/><ul>';
            for(var i = 0; i < unorderedList.length; i++) {
                listHtml += '<li>' + unorderedList[i] + '</li>'
            }
            listHtml += '</ul>';
        }
        $('#DialogLoaderCC').html(message + listHtml);

        var dialogButtons = {};
        var splittedType = type === undefined ? '' : type.split('|');

        var okButton = splittedType.length > 1 ? splittedType[0] : (type == ""-1"" ? ""Yes"" : (type == ""2"" || type == ""3"" ? """);
            // CustomConfirmdialog with an empty message shows nothing and calls success(true) at
            // once, which submitAction relies on. Button labels depend on type: 'A|B' gives custom
            // labels A and B, '-1' the literal Yes and No, '2' this value with Cancel, and '3'
            // this value with Logout. Any other type, including undefined, gets the Yes and No
            // values written below.
            @__w.Write(LS.Tr.Do("OK", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@""" : """);
            // Confirming label for every type other than '2', '3', '-1' or a split pair.
            @__w.Write(LS.Tr.Do("Yes", LS.Tr.TranslationEncoding.JavaScript));
            // The confirming and refusing buttons call success(true) and success(false), and a
            // third button named btn3 calls success(3). Each closes and removes the dialog,
            // restores body scrolling and then runs closeCallback.
            @__w.Write(@"""));
        dialogButtons[okButton] = function () {
                                    $(this).dialog(""close"");
                                    $(""#DialogLoaderCC"").remove();
                                    success(true);
                                    $(""body"").css({ overflow: 'inherit' });
                                    if(closeCallback != undefined) closeCallback();
                                    return true;
                                }

        var cancelButton = splittedType.length > 1 ? splittedType[1] : (type == ""-1"" ? ""No"" : (type == ""2"" ? """);
            // Refusing label for type '2'.
            @__w.Write(LS.Tr.Do("Cancel", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@""" : (type == ""3"" ? """);
            // Refusing label for type '3'.
            @__w.Write(LS.Tr.Do("Logout", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@""" : """);
            // Refusing label for all remaining types.
            @__w.Write(LS.Tr.Do("No", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@""")));
        dialogButtons[cancelButton] = function () {
                                $(this).dialog(""close"");
                                $(""#DialogLoaderCC"").remove();
                                success(false);
                                $(""body"").css({ overflow: 'inherit' });
                                if(closeCallback != undefined) closeCallback();
                                return false;
                            }
        
        if(btn3 != undefined && btn3 != '') {
            dialogButtons[btn3] = function () {
                                        $(this).dialog(""close"");
                                        $(""#DialogLoaderCC"").remove();
                                        success(3);
                                        $(""body"").css({ overflow: 'inherit' });
                                        if(closeCallback != undefined) closeCallback();
                                        return false;
                                    }
        }

        $(""#DialogLoaderCC"").dialog({
            maxHeight: $(window).height(), 
            autoOpen: true,
            modal: ""true"",
            width: ($.browser.msie && parseInt($.browser.version, 10) == 7) ? ""450px"" : ""auto"",
            title: """);
            // Dialog title. The width is fixed at 450px only for IE 7.
            @__w.Write(LS.Tr.Do("Confirmation", LS.Tr.TranslationEncoding.JavaScript));
            // An off-screen text input is added and focused so key presses land inside the dialog.
            // Unless type is '4', Enter or Space there clicks the button whose text contains the
            // confirming label. The title bar's close button is then removed.
            @__w.Write(@""",
            resizable: false,
            draggable: false,
            buttons: dialogButtons,
            close: function (event, ui) {
                if(type != undefined && type != ""-1"" && type != ""2"" && type != ""3"" && type != ""4"" && btn3 === undefined && splittedType.length < 2){
                    type();
                }
                $(""body"").css({ overflow: 'inherit' });
                $(""#DialogLoaderCC"").remove();
                $(""#loadingDialogCC"").remove();
                if(closeCallback != undefined) closeCallback();
            },
            create: function(event, ui) {
              $(""body"").css({ overflow: 'hidden' });
            },
            beforeClose: function(event, ui) {
              $(""body"").css({ overflow: 'inherit' });
            }
        });

        $('#DialogLoaderCC').append('<input type=""text"" style=""position: absolute; left: -9999px;""/>');
        $('#DialogLoaderCC input').focus();
        if(type != ""4"") {
            $('#DialogLoaderCC input').keypress(function (e) {
                if (e.which == 13) {
                    e.preventDefault();
                    $(""#DialogLoaderCC"").parent().find("":button:contains('"" + (type == ""-1"" ? ""Yes"" : (type == ""2"" || type == ""3"" ? """);
            // Same label choice as okButton, so the lookup finds the confirming button.
            @__w.Write(LS.Tr.Do("OK", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@""" : """);
            @__w.Write(LS.Tr.Do("Yes", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@""")) + ""')"").trigger(""click"");
                }
                else if (e.which == 32) {
                    e.preventDefault();
                    $(""#DialogLoaderCC"").parent().find("":button:contains('"" + (type == ""-1"" ? ""Yes"" : (type == ""2"" || type == ""3"" ? """);
            // Space uses the same button lookup as Enter.
            @__w.Write(LS.Tr.Do("OK", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@""" : """);
            @__w.Write(LS.Tr.Do("Yes", LS.Tr.TranslationEncoding.JavaScript));
            // hashify links each #tag to a search page and atify links each @name to a profile
            // page; linkify replaces only the first URL, as its pattern has no g flag. timeSince
            // reports the largest whole unit, using 365-day years and 30-day months: 90000 seconds
            // gives 0 years, then 0 months, then '1 days'. rgb2hex returns text without 'rgb'
            // unchanged and turns 'rgb(255, 0, 16)' into '#ff0010'. cleditorOptions returns the
            // editor's toolbar, colour, font, size and style settings for the given width and
            // height.
            @__w.Write(@""")) + ""')"").trigger(""click"");
                }
            });
        }
        $('#DialogLoaderCC').prev().find('button').remove();
    }
    else {
        $(""#DialogLoaderCC"").remove();
        success(true);
        $(""body"").css({ overflow: 'inherit' });
        return true;
    }
}

    String.prototype.hashify = function() {
            return this.replace(/#([A-Za-z0-9\/\.]*)/g, function(m) {
                return '<a target=""_blank"" href=""http://twitter.com/search?q=' + m.replace('#','') + '"">' + m + ""</a>"";
            });
        };

        String.prototype.linkify = function(){
            return this.replace(/[A-Za-z]+:\/\/[A-Za-z0-9-_]+\.[A-Za-z0-9-_:%&\?\/.=]+/, function(m) {
               var l = '<a target=""_blank"" href=""'+m+'"">' + m + ""</a>"";
                return l;
            });
        };

        String.prototype.atify = function() {
            return this.replace(/@[\w]+/g, function(m) {
                return '<a target=""_blank"" href=""http://www.twitter.com/' + m.replace('@','') + '"">' + m + ""</a>"";
            });
        }; 
        
        
            
    function timeSince(date) {

    var seconds = Math.floor((new Date() - date) / 1000);

    var interval = Math.floor(seconds / 31536000);

    if (interval >= 1) {
        return interval + "" years"";
    }
    interval = Math.floor(seconds / 2592000);
    if (interval >= 1) {
        return interval + "" months"";
    }
    interval = Math.floor(seconds / 86400);
    if (interval >= 1) {
        return interval + "" days"";
    }
    interval = Math.floor(seconds / 3600);
    if (interval >= 1) {
        return interval + "" hours"";
    }
    interval = Math.floor(seconds / 60);
    if (interval >= 1) {
        return interval + "" min"";
    }
    return Math.floor(seconds) + "" sec"";
}

function rgb2hex(rgb) {
    if (rgb.search(""rgb"") == -1 ) {
        return rgb;
    }
    rgb = rgb.match(/^rgb\((\d+),\s*(\d+),\s*(\d+)\)$/);
    function hex(x) {
        return (""0"" + parseInt(x).toString(16)).slice(-2);
    }
    return ""#"" + hex(rgb[1]) + hex(rgb[2]) + hex(rgb[3]);
}
function cleditorOptions(width, height, internal) {

    return {
        width:        width, // width not including margins, borders or padding
        height:       height, // height not including margins, borders or padding
        controls:     // controls to add to the toolbar
            ""bold italic underline strikethrough subscript superscript | font size "" +
            ""style | color highlight removeformat | bullets numbering | outdent "" +
            ""indent | alignleft center alignright justify | undo redo | "" +
            ""rule image link unlink pastecode | cut copy paste pastetext | source | "",
        colors:       // colors in the color popup
            ""FFF FCC FC9 FF9 FFC 9F9 9FF CFF CCF FCF "" +
            ""CCC F66 F96 FF6 FF3 6F9 3FF 6FF 99F F9F "" +
            ""BBB F00 F90 FC6 FF0 3F3 6CC 3CF 66C C6C "" +
            ""999 C00 F60 FC3 FC0 3C0 0CC 36F 63F C3C "" +
            ""666 900 C60 C93 990 090 399 33F 60C 939 "" +
            ""333 600 930 963 660 060 366 009 339 636 "" +
            ""000 300 630 633 330 030 033 006 309 303"",
        fonts:        // font names in the font popup
            ""Arial,Arial Black,Comic Sans MS,Courier New,Narrow,Garamond,"" +
            ""Georgia,Impact,Sans Serif,Serif,Tahoma,Trebuchet MS,Verdana"",
        sizes:        // sizes in the font size popup
            ""1,2,3,4,5,6,7"",
        styles:       // styles in the style popup
            [[""Paragraph"", ""<p>""], [""Header 1"", ""<h1>""], [""Header 2"", ""<h2>""],
            [""Header 3"", ""<h3>""],  [""Header 4"",""<h4>""],  [""Header 5"",""<h5>""],
            [""Header 6"",""<h6>""]],
        useCSS:       false, // use CSS to style HTML when possible (not supported in ie)
        docType:      // Document type contained within the editor
            '<!DOCTYPE HTML PUBLIC ""-//W3C//DTD HTML 4.01 Transitional//EN"" ""http://www.w3.org/TR/html4/loose.dtd"">',
        docCSSFile:   '");
            // The editor's inner document gets its stylesheet from this prefix plus
            // css/cleditorstyles.css.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"css/cleditorstyles.css?");
            // The HTML-encoded GetWebversion(false) value is the query string, so a new value
            // gives the stylesheet a new URL and a fresh download.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            // Clicking an editor button or popup entry clicks the element with id dropzone. Links
            // in .inlineattachment and .templateattachment rows remove their row instead of
            // navigating. textwriter retypes an element's text one character per delay ms, showing
            // the delimiter on alternate ticks. The bell and star icons swap to bright images on
            // hover and back on leaving, keeping grey variants grey.
            @__w.Write(@"',
        bodyStyle:    // style to assign to document body contained within the editor
            ""margin:4px; font:10pt Arial,Verdana; cursor:text""
    };
}

$(document).on('click', '.cleditorButton, .cleditorPopup div', function() {
    $('#dropzone').trigger('click');
});

$(document).on('click', '.inlineattachment a, .templateattachment a', function(e) {
    e.preventDefault();
    $(this).parent().remove();
});

$.fn.textwriter = function(delimiter, delay) {
    this.each(function() {
        var $ele = $(this), str = $ele.text(), progress = 0;
        $ele.text('');
        var timer = setInterval(function() {
            $ele.text(str.substring(0, progress++) + (progress & 1 ? delimiter : ''));
            if (progress >= str.length) clearInterval(timer);
        }, delay);
    });
    return this;
};

$(document).on('mouseover', '.notifications > img', function() {
    if($(this).attr('src').indexOf('bell_grey') > -1) $(this).attr('src', '");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/bell_grey_bright.png');
    else $(this).attr('src', '");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/bell_bright.png');
});
$(document).on('mouseout', '.notifications img', function() {
    if($(this).attr('src').indexOf('bell_grey') > -1) $(this).attr('src', '");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/bell_grey.png');
    else $(this).attr('src', '");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/bell.png');
});
    
$(document).on('mouseover', '.unassignedtickets > img', function() {
    if($(this).attr('src').indexOf('star_grey') > -1) $(this).attr('src', '");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/star_grey_bright.png');
    else $(this).attr('src', '");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/star_bright.png');
});
$(document).on('mouseout', '.unassignedtickets img', function() {
    if($(this).attr('src').indexOf('star_grey') > -1) $(this).attr('src', '");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/star_grey.png');
    else $(this).attr('src', '");
            @__w.Write(LS.General.PathPrefix());
            // Counters that give attachment inputs unique names. hideContextMenu runs on every
            // mouse move over the body; after a right-click in an editor, recorded in
            // createCLeditor, it copies that editor's content to its textarea once and forgets the
            // editor. createCLeditor caps the height at 600px and lays a transparent dropzone div
            // (z-index 3) over the editing iframe, 26px down so the toolbar stays clickable.
            // Clicking it drops it to z-index 1 and focuses the editor; blur raises it again so
            // the next dropped file lands on it.
            @__w.Write(@"images/star.png');
});


window.inlineattachmentteller = 0;
window.templateattachmentteller = 0;
window.pastedimageteller = 0;

function hideContextMenu(){
    if(window.contextMenuEditor != undefined){
        var editor = $(window.contextMenuEditor).cleditor()[0];
        if(editor != undefined) editor.updateTextArea();
    }
    window.contextMenuEditor = undefined;
}
$(document).on('mousemove', 'body', function() {hideContextMenu();});

function createCLeditor(textareaid, file_wrap_list, inlineattachments, width, height, internal) {

    if(height > 600) height = 600;

    $('#' + textareaid).cleditor(cleditorOptions(width, height, internal));
    $('#' + textareaid).closest('.cleditorMain').css('position', 'relative').append('<div id=""dropzone' + textareaid + '"" style=""position: absolute; left: 0px; top: 26px; width: 100%; height: ' + (height - 25) + 'px; z-index: 3;""></div>');
    $('#' + textareaid).closest('.cleditorMain').find('iframe').css({ 'z-index': '2', 'position': 'absolute' });

    $('#' + textareaid).closest('.cleditorMain').attr('id', 'dropeditor' + textareaid);
    $(document).on('click', '#dropzone' + textareaid + ', #'+textareaid+""iframe"", function () { 
        $(this).css('z-index', '1'); 
        if(window.chrome){
                var win = $('#' + textareaid).cleditor()[0].$frame[0].contentWindow;
                var range = win.document.createRange();
                range.setStart(win.document.body, 0);
                range.setEnd(win.document.body, 0);
                win.document.body.focus();
        }else{
            $('#' + textareaid).cleditor()[0].focus(); 
        }

    });
    if($('#' + textareaid).cleditor()[0] != undefined) $('#' + textareaid).cleditor()[0].blurred(function () { $('#dropzone' + textareaid).css('z-index', '3'); });
    
    DragUpload('dropeditor' + textareaid, function (e, file) {
        if (file.type.indexOf('image') > -1 && file.name.indexOf('.tiff') == -1) {
            var imagetext = '<span><img style=""max-width: 950px;"" src=""' + this.result + '"" alt=""' + file.name + '""/></span>';
            $('#' + textareaid).cleditor()[0].execCommand('inserthtml', imagetext);
            $('#' + textareaid).cleditor()[0].updateFrame();
            $('#' + textareaid).cleditor()[0].focus();
        }
        else {
            window.inlineattachmentteller++;
            $('#' + textareaid).closest('form').find('.MultiFile-list').append('<div class=""MultiFile-label inlineattachment""><a class=""MultiFile-remove"" href=""#"">x</a><span class=""MultiFile-title"" title=""File selected: ' + file.name + '""><b>' + file.name + '</b></span><input type=""hidden"" id=""inlineattachment' + window.inlineattachmentteller + '"" name=""inlineattachment' + window.inlineattachmentteller + '"" value=""' + this.result + '""/><input type=""hidden"" id=""inlineattachmentname' + window.inlineattachmentteller + '"" name=""inlineattachmentname' + window.inlineattachmentteller + '"" value=""' + file.name + '""/></div>');
            $('#' + textareaid).closest('form').find('.MultiFile-list').find('> div:last-child').effect('highlight', 1000);
            $('#' + inlineattachments).val(window.inlineattachmentteller);

            $.post('");
            // Dropped image files other than .tiff are inserted inline as an img whose src is the
            // read result. Any other file becomes a row with hidden inputs holding its content and
            // name, and the counter is stored in the inlineattachments field. The counter is sent
            // and then incremented again here: the first file uses id 1, sends 1 and leaves the
            // counter at 2, so the next file uses 3.
            @__w.Write(LS.General.PathPrefix());
            // The reply's AddedRows[0][0] echoes the counter, so the icon lands on the matching
            // row. Without Error, Emsg names the icon file; with Error, page_white.png is used.
            @__w.Write(@"helpdesk/HelpdeskActions.aspx?action=geticon', {file:file.name, teller:window.inlineattachmentteller++}, function(data) {
                data = JSON.parse(data);
                var icon = 'page_white.png';
                if(!data.Error) {
                    icon = data.Emsg;
                }
                $('#' + textareaid).closest('form').find('.MultiFile-list').find('#inlineattachment' + data.AddedRows[0][0]).prev().html('&nbsp;<img width=""16"" height=""16"" align=""absbottom"" src=""");
            // Icon image prefix inside the attachment row's title.
            @__w.Write(LS.General.PathPrefix());
            // The textarea is updated after every drop so the form posts the current content.
            // Auto-resize is applied only to editors outside jQuery UI dialogs.
            @__w.Write(@"images/' + icon + '"" alt=""""/>' + $('#' + textareaid).closest('form').find('.MultiFile-list').find('#inlineattachment' + data.AddedRows[0][0]).prev().html());
            }); 
        }
        $('#' + textareaid).cleditor()[0].updateTextArea();
    });
    $('#dropeditor' + textareaid + ' textarea').css({ 'position': 'absolute', 'z-index': '2' });
    
    if($('#' + textareaid).closest('.ui-dialog-content').length === 0) cleditorAutoResize(textareaid);
    
    ");
            // When LS.User.Current().IsAgent() is true, an 'Insert template' link is appended to
            // the toolbar; otherwise nothing is written here and the rest of the script is
            // unchanged.
            if (LS.User.Current().IsAgent()) {
                @__w.Write(@"$('#' + textareaid).closest('.cleditorToolbar').append('<span id=""insertemplatespan"" style=""float: left; padding-left: 5px; margin-top: 5px; position: relative;""><a href=""#"" style=""margin-top: -4px; color: black;"" id=""inserttemplate"">");
                // Link text, written inside a single-quoted JavaScript string.
                @__w.Write(LS.Tr.Do("Insert template", LS.Tr.TranslationEncoding.JavaScript));
                @__w.Write(@"</a></span>');");
            }
            // Pastes refresh the textarea one tick later, after the browser has inserted the
            // content. In Chrome the paste is handled by hand: HTML without
            // StartFragment/EndFragment markers is inserted, otherwise plain text, and a pasted
            // image file is read as a data URL and inserted as an img. A right-click records the
            // editor for hideContextMenu. A link without a title gets its href as title on hover.
            // calculateEditorBarPosition fixes the toolbar (z-index 89) at the window top, under
            // the dialog header, or at the editor's bottom edge, as long as it stays above the
            // button pane, and otherwise clears the inline styles.
            @__w.Write(@"

    // handle contextmenu paste
    $('#dropeditor' + textareaid + ' iframe').attr('id', textareaid + 'iframe');
    $('#dropeditor' + textareaid + ' iframe').contents().find(""body"").unbind('paste');
    $('#dropeditor' + textareaid + ' iframe').contents().find(""body"").bind('paste', function() {
        setTimeout(function() { $('#' + textareaid).cleditor()[0].updateTextArea();}, 0);
    });

    $('.cleditorPopup').find('input, textarea').addClass('stylish');

    $('#' + textareaid).cleditor()[0].focus(function() {
        setTimeout(function() {window.isActive = true;}, 200);
    });
    var iframe = $('#' + textareaid + 'iframe').contents();
    iframe.on(""paste"", function(event){
        if (window.chrome){

            event.preventDefault();

            var htmlContent = $((event.clipboardData || event.originalEvent.clipboardData).getData(""text/html""));

            var editor = $('#'+textareaid).cleditor()[0];
            editor.focus();

            if((event.clipboardData || event.originalEvent.clipboardData).getData(""text/html"") != '') editor.execCommand('inserthtml', (event.clipboardData || event.originalEvent.clipboardData).getData(""text/html"").replace(/<!--StartFragment-->/g, '').replace(/<!--EndFragment-->/g, ''));
            else if((event.clipboardData || event.originalEvent.clipboardData).getData(""text/plain"") != '') editor.execCommand('inserttext', (event.clipboardData || event.originalEvent.clipboardData).getData(""text/plain""));

            var items = (event.clipboardData || event.originalEvent.clipboardData).items;
            if(items != undefined) {
                var reader = new FileReader();
                reader.onload = function(event) {
                    editor.execCommand('inserthtml', '<img src=\""' + event.target.result + '\"">', false);
                };
                
                if(items[0] != undefined) {
                    var blob = items[0].getAsFile();
                    if(blob != null){
                        reader.readAsDataURL(blob);
                        event.preventDefault();
                    }
                }
            }
            
            $('#' + textareaid).cleditor()[0].updateFrame();
        }  
    });
    
    $('#dropeditor' + textareaid + ' iframe').contents().find(""body"").unbind('contextmenu');
    $('#dropeditor' + textareaid + ' iframe').contents().find(""body"").bind('contextmenu', function() {
        window.contextMenuEditor = '#' + textareaid;
    });
    
    iframe.on('mouseover', 'a',  function () { if($(this).attr(""title"") === undefined || $(this).attr(""title"") == """") { $(this).attr(""title"", $(this).attr(""href"")); } });

    $('#dropeditor' + textareaid).parents().find("".ui-dialog-content"").scroll(function () {
        calculateEditorBarPosition(textareaid);
    });

    $(window).scroll(function () {
        if($('#dropeditor' + textareaid).parents().find("".ui-dialog[aria-describedby='DialogLoader']"").length != 0 || $('#dropeditor' + textareaid).parents().find("".ui-dialog[aria-describedby='DialogLoaderAppend']"").length != 0){
            calculateEditorBarPosition(textareaid);
        }
    });
    
    setTimeout(function() {$('#' + textareaid).cleditor().trigger('change')}, 1);
}

    function calculateEditorBarPosition(textareaid){
        var editor = $('#dropeditor' + textareaid);
            if (editor.length != 0) {
                var bar = editor.find('.cleditorToolbar');
                var dialog = editor.parents().find("".ui-dialog[aria-describedby='DialogLoader']"");
                if(dialog.length == 0 ) dialog = editor.parents().find("".ui-dialog[aria-describedby='DialogLoaderAppend']"");
                var header = dialog.find("".ui-dialog-titlebar"");
                var headerBottom = header.offset().top + header.outerHeight() - $(window).scrollTop();
                var editorTop = editor.offset().top - $(window).scrollTop(); 
                var barBottom = bar.offset().top + bar.outerHeight() - $(window).scrollTop();
                var editorBottom = editor.offset().top + editor.outerHeight() - $(window).scrollTop();
                var buttonPaneTop = dialog.find("".ui-dialog-buttonpane"").offset().top - $(window).scrollTop();
                var leftPos = editor.offset().left + 2;
                var width = editor.outerWidth()-2;
                if (headerBottom < 0 && (editorTop <= headerBottom || editorTop <= 0) && bar.outerHeight() <= editorBottom && bar.outerHeight() < buttonPaneTop) {
                    bar.css(""top"", 0);
                    bar.css(""left"", leftPos);
                    bar.css(""width"", width);
                    bar.css(""position"", ""fixed"");
                    bar.css(""z-index"", 89);
                } else if (editorTop <= headerBottom && headerBottom + bar.outerHeight() <= editorBottom && headerBottom + bar.outerHeight()< buttonPaneTop) {
                    bar.css(""top"", headerBottom);
                    bar.css(""left"", leftPos);
                    bar.css(""width"", width);
                    bar.css(""position"", ""fixed"");
                    bar.css(""z-index"", 89);
                } else if (barBottom >= editorBottom && editorBottom > 0 && editorBottom - bar.outerHeight() < buttonPaneTop) {
                    bar.css(""top"", editorBottom - bar.outerHeight());
                    bar.css(""left"", leftPos);
                    bar.css(""width"", width);
                    bar.css(""position"", ""fixed"");
                    bar.css(""z-index"", 89);
                }
                else {
                    bar.css(""top"", '');
                    bar.css(""left"", '');
                    bar.css(""width"", '');
                    bar.css(""position"", '');
                    bar.css(""z-index"", '');
                }
            }
    }

function replaceSelectedText(replacementText) {
    var sel, range;
    if (window.getSelection) {
        sel = window.getSelection();
        if (sel.rangeCount) {
            range = sel.getRangeAt(0);
            range.deleteContents();
            range.insertNode(document.createTextNode(replacementText));
        }
    } else if (document.selection && document.selection.createRange) {
        range = document.selection.createRange();
        range.text = replacementText;
    }
}


function makeTicketHistoryItem(typeID, action, actionName, type, iconColor, name, newValue, ruleName) {
    var ruleText = ruleName === undefined || ruleName === null || ruleName === '' ? '' : (' (' + htmlEncode('");
            // makeTicketHistoryItem returns the HTML for one history entry, chosen by typeID. The
            // arguments change meaning per case: iconColor is a style, an icon file or a user
            // name; action a value, date or ticket number; type a ticket number, a day count or a
            // subscriber kind. An unknown typeID returns only the rule suffix, which is ' (label:
            // ruleName)' HTML-encoded as a whole.
            @__w.Write(LS.Tr.Do("Dispatching rule", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@": ' + ruleName + ')'));
    var text = '';
    switch(typeID) {
        case historyType.StatusChanged:
            text = htmlEncode('");
            // capitalizeFirstLetter turns a state such as 'open' into 'Open'.
            @__w.Write(LS.Tr.Do("State changed to", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + ' <b class=""ticketstate"" style=""' + iconColor + ' float: none;"">' + capitalizeFirstLetter(actionName) + '<\/b>';
            break;
        case historyType.TypeChanged:
            text = htmlEncode('");
            // Type changes show the icon named by iconColor from the helpdesk icons folder.
            @__w.Write(LS.Tr.Do("Type changed to", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + ' <img alt="""" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"helpdesk/icons/' + iconColor + '"" align=""absbottom"" width=""16"" height=""16""\/>&nbsp;<b>' + capitalizeFirstLetter(actionName) + '<\/b>';
            break;
        case historyType.PriorityChanged:
            text = htmlEncode('");
            // iconColor adds CSS declarations to the rounded priority badge.
            @__w.Write(LS.Tr.Do("Priority changed to", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + ' <b style=""border-radius: 6px; color: #ffffff; font-weight: bold; box-shadow: 1px 1px 4px #BBBBBB; padding: 2px;' + iconColor + '"">' + capitalizeFirstLetter(actionName) + '<\/b>';
            break;
        case historyType.TeamChanged:
            text = htmlEncode('");
            // iconColor here is a CSS colour value.
            @__w.Write(LS.Tr.Do("Team changed to", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + ' <b style=""color:' + iconColor + '; font-weight: normal;"">' + capitalizeFirstLetter(actionName) + '<\/b>';
            break;
        case historyType.AgentAssigned:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/user--arrow.png"" width=""16"" height=""16""\/>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Assigned to", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + ' <b>' + actionName + '<\/b>';
            break;
        case historyType.DeadlineChanged:
            text = '<img alt="""" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/clock.png"" align=""absbottom"" width=""16"" height=""16""/>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Deadline changed to", LS.Tr.TranslationEncoding.JavaScript));
            // The deadline text in action is inserted as it is.
            @__w.Write(@"') + ' ' + action;
            break;
        case historyType.AssetAdded:
            text = htmlEncode('");
            @__w.Write(LS.Tr.Do("Asset", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + ' <img alt="""" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/' + iconColor + '"" align=""absbottom"" width=""16"" height=""16""\/>&nbsp;<b>' + actionName + '<\/b> ' + htmlEncode('");
            @__w.Write(LS.Tr.Do("added", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"');
            break;
        case historyType.TaskAdded:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/date_add.png"" width=""16"" height=""16""\/>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Event added", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + ': <b>' + action + '<\/b>';
            break;
        case historyType.Merged:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/arrow-merge.png"" width=""16"" height=""16""/>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Ticket", LS.Tr.TranslationEncoding.JavaScript));
            // type is the merged ticket's number, shown after '#'.
            @__w.Write(@"') + '&nbsp<b>#' + type + '<\/b>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("merged into this ticket", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"');
            break;
        case historyType.Flagged:
            text = (action == '1' || action == 'True' ) ? ('<img alt="""" align=""absbottom"" src=""");
            // action '1' or 'True' means a follow-up was added, shown with flag_<iconColor>.png;
            // type 3 adds ': 3 days', 0 adds ': today', and a negative type adds nothing. Any
            // other action means it was removed, shown with the grey flag.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/flag_' + iconColor + '.png"" width=""16"" height=""16""\/>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Follow up added", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + (type > 0 ? (': ' + type + ' ' + htmlEncode('");
            @__w.Write(LS.Tr.Do("days", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"')) : (type == 0 ? ': ' + htmlEncode('");
            @__w.Write(LS.Tr.Do("today", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') : ''))) : '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/flag_grey.png"" height=""16"" width=""16""\/>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Follow up removed", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"');
            break;
        case historyType.AddedPublicNote:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/note3.png"" width=""16"" height=""16""\/> ' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Note added", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"');
            break;
        case historyType.AddedInternalNote:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/note.gif"" width=""16"" height=""16""\/> ' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Internal note added", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"');
            break;
        case historyType.TicketCreated:
            text = '<img width=""16"" height=""16"" align=""absbottom"" alt="""" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/startnew16.png""\/> ' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Ticket created", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"');
            break;
        case historyType.AssetRemoved:
            text = htmlEncode('");
            @__w.Write(LS.Tr.Do("Asset", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + ' <img alt="""" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/' + iconColor + '"" align=""absbottom"" width=""16"" height=""16""/>&nbsp;<b>' + actionName + '<\/b> ' + htmlEncode('");
            @__w.Write(LS.Tr.Do("removed", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"');
            break;
        case historyType.TaskRemoved:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/date_delete.png"" width=""16"" height=""16""/>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Event removed", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + ': <b>' + action + '<\/b>';
            break;
        case historyType.CustomfieldAdded:
            text = htmlEncode('");
            @__w.Write(LS.Tr.Do("Custom field", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + ' <img alt="""" align=""absbottom"" width=""16"" height=""16"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/customfields.png""\/>&nbsp;<b>' + actionName + '<\/b> ' + htmlEncode('");
            @__w.Write(LS.Tr.Do("added", LS.Tr.TranslationEncoding.JavaScript));
            // The 'added' and 'by' values are joined by a space inside one htmlEncode call.
            @__w.Write(" ");
            @__w.Write(LS.Tr.Do("by", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + ' <b>' + name + '<\/b>';
            if($.trim(newValue) != '') text += '<br />' + '<img alt="""" width=""10"" height=""10"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/disc.png""\/>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Value", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + ':&nbsp;' + newValue + (newValue.indexOf(""<ul"") >= 0 ? '' : '<br/>');
            break;
        case historyType.CustomfieldRemoved:
            text = htmlEncode('");
            @__w.Write(LS.Tr.Do("Custom field", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + ' <img alt="""" align=""absbottom"" width=""16"" height=""16"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/customfields.png""\/>&nbsp;<b>' + actionName + '<\/b> ' + htmlEncode('");
            @__w.Write(LS.Tr.Do("removed", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(" ");
            @__w.Write(LS.Tr.Do("by", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + ' <b>' + name + '<\/b>';
            if($.trim(action) != '') text += '<br />' + '<img alt="""" width=""10"" height=""10"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/disc.png""\/>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Old value", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + ':&nbsp;' + action + (action.indexOf(""<ul"") >= 0 ? '' : '<br/>');
            break;
        case historyType.CustomfieldAltered:
            text = htmlEncode('");
            @__w.Write(LS.Tr.Do("Custom field", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + ' <img alt="""" align=""absbottom"" width=""16"" height=""16"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/customfields.png""\/>&nbsp;<b>' + actionName + '<\/b> ' + htmlEncode('");
            @__w.Write(LS.Tr.Do("altered", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(" ");
            @__w.Write(LS.Tr.Do("by", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + ' <b>' + name + '<\/b>';
            if($.trim(newValue) != $.trim(action)) {
                text += '<br />' + '<img alt="""" width=""10"" height=""10"" src=""");
            // Altered fields show old and new values only when they differ after trimming.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/disc.png""\/>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Old value", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + ':&nbsp;' + action + (action.indexOf(""<ul"") >= 0 ? '' : '<br/>');
                text += '<img alt="""" width=""10"" height=""10"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/disc.png""\/>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("New value", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + ':&nbsp;' + newValue + (newValue.indexOf(""<ul"") >= 0 ? '' : '<br/>');
            }
            break;
        case historyType.DispatcherRuleApplied:
            text = '<img width=""16"" height=""16"" align=""absbottom"" alt="""" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/application--arrow.png""\/> ' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Ticket dispatching rule applied", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + ': ' + actionName;
            break;
        case historyType.DeclaredAsSpam:
            text = '<img width=""16"" height=""16"" align=""absbottom"" alt="""" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/layout_ignore.png""\/> ' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Ignored", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"');
            break;
        case historyType.NotSpam:
            text = '<img width=""16"" height=""16"" align=""absbottom"" alt="""" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/layout_enabled.png""\/> ' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Undo ignore", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"');
            break;
        case historyType.EditedNote:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/note_edit.png"" width=""16"" height=""16""\/> ' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Note edited", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"');
            break;
        case historyType.EditedTask:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/date_edit.png"" width=""16"" height=""16""\/> ' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Event edited", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"');
            break;
        case historyType.UserDataAltered:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/user-edit.png""\/> ' + htmlEncode('");
            @__w.Write(LS.Tr.Do("User data altered", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"');
            break;
        case historyType.TicketuserAltered:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/groups.png"" width=""16"" height=""16""\/> ' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Ticket user altered", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + ' ' + htmlEncode('");
            // The 'from' and 'to' values are lower-cased with the invariant culture before they
            // are written.
            @__w.Write(LS.Tr.Do("from", LS.Tr.TranslationEncoding.JavaScript).ToLowerInvariant());
            @__w.Write(@"') + ' <b>' + iconColor + '</b> ' + htmlEncode('");
            @__w.Write(LS.Tr.Do("to", LS.Tr.TranslationEncoding.JavaScript).ToLowerInvariant());
            @__w.Write(@"') + ' <b>' + newValue + '</b>';
            break;
        case historyType.TicketSLAchanged:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/alarm-clock-select-remain.png"" width=""16"" height=""16""\/> ' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Ticket SLA changed", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"');
            break;
        case historyType.TicketSLAtimeincreased:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/alarm-clock-select-remain.png"" width=""16"" height=""16""\/> ' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Ticket SLA changed", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"');
            break;
        case historyType.CustomSLAadded:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/alarm-clock-select-remain.png"" width=""16"" height=""16""\/> ' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Custom SLA added", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"');
            break;
        case historyType.SLARemoved:
            text += '<img alt="""" align=""absbottom"" src=""");
            // text is still empty here, so += gives the same result as =.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/alarm-clock-select-remain.png"" width=""16"" height=""16""\/> ' + htmlEncode('");
            @__w.Write(LS.Tr.Do("SLA removed", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"');
            break;
        case historyType.NoteAddedAndStateChanged:
            text = '<img alt="""" align=""absmiddle"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/note3.png"" width=""16"" height=""16""\/> ' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Note added", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + '&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("and", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + '&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("State changed to", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + '&nbsp;<b class=""ticketstate"" style=""' + iconColor + ' float: none;"">' + capitalizeFirstLetter(actionName) + '<\/b>';
            break;
        case historyType.TicketCreatedAndAgentAssigned:
            text = '<img width=""16"" height=""16"" align=""absbottom"" alt="""" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/startnew16.png""\/> ' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Ticket created", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + '&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("and", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + '&nbsp;<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/user--arrow.png"" width=""16"" height=""16""\/>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Assigned to", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + ' <b>' + actionName + '<\/b>';
            break;
        case historyType.SubscriberAdded:
        case historyType.Subscribertypealtered:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            // typeID 32 picks the subscribed phrasing, and any other typeID reaching this shared
            // case picks the changed phrasing. type 1, 2 or 3 then adds secondary agent,
            // internal-notes-only or view-only; other values add nothing after the colon.
            @__w.Write(@"images/layer--arrow.png"" width=""16"" height=""16""\/>&nbsp;<b>' + actionName + '<\/b>&nbsp;' + (typeID == 32 ? htmlEncode('");
            @__w.Write(LS.Tr.Do("subscribed as", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') : htmlEncode('");
            @__w.Write(LS.Tr.Do("ticket subscription changed to", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"')) + ': ';
            switch (type) {
                case 1:
                    text += '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/agent.png"" width=""16"" height=""16""/>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Secondary agent", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"');
                    break;
                case 2:
                    text += '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/note.gif"" width=""16"" height=""16""/>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Limited to internal notes", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"');
                    break;
                case 3:
                    text += '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/eye.png"" width=""16"" height=""16""/>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Can only view ticket", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"');
            }
            break;
        case historyType.Subscriberremoved:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/layer--minus.png"" width=""16"" height=""16""\/>&nbsp;<b>' + actionName + '<\/b>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("ticket subscription removed", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"');
            break;
        case historyType.Unassigned:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/user--minus.png"" width=""16"" height=""16""\/>&nbsp;<b>' + actionName + '<\/b>&nbsp;' + htmlEncode('");
            // The unassigned label is lower-cased with the invariant culture before it is written.
            @__w.Write(LS.Tr.Do("unassigned", LS.Tr.TranslationEncoding.JavaScript).ToLowerInvariant());
            @__w.Write(@"');
            break;
        case historyType.AgentTransferClient:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/agent_transfer.png"" width=""16"" height=""16""\/>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Agent transfer", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + '&nbsp;(' + htmlEncode('");
            @__w.Write(LS.Tr.Do("user", LS.Tr.TranslationEncoding.JavaScript));
            // actionName is the source of the transfer and iconColor its target.
            @__w.Write(@"') + '): <b>' + actionName + '<\/b>&nbsp;to&nbsp;<b>' + iconColor + '<\/b>';
            break;
        case historyType.AgentTransferAgent:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/agent_transfer.png"" width=""16"" height=""16""\/>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Agent transfer", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + '&nbsp;(' + htmlEncode('");
            @__w.Write(LS.Tr.Do("agent", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + '): <b>' + actionName + '<\/b>&nbsp;to&nbsp;<b>' + iconColor + '<\/b>';
            break;
        case historyType.CreatedDuplicate:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/startnew16_arrow.png"" width=""16"" height=""16""\/>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Created duplicate", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + '&nbsp;<b>#' + action + '<\/b>';
            break;
        case historyType.DuplicatedFrom:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/startnew16_arrow.png"" width=""16"" height=""16""\/>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Duplicated from", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + '&nbsp;<b>#' + action + '<\/b>';
            break;
        case historyType.CCClientRemoved:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/user-delete.png"" width=""16"" height=""16""\/>&nbsp;<b>' + iconColor + '<\/b>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("removed as CC user", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"');
            break;
        case historyType.CCClientAdded:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/users--plus.png"" width=""16"" height=""16""\/>&nbsp;<b>' + iconColor + '<\/b>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("added as CC user", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"');
            break;
        case historyType.SetPersonal:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/user_comment.png"" width=""16"" height=""16""\/>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Set personal", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"');
            break;
        case historyType.UnsetPersonal:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/user_comment_del.png"" width=""16"" height=""16""\/>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Unset personal", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"');
            break;
        case historyType.TaskRemovedFromTicket:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/date_link.png"" width=""16"" height=""16""\/>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Event removed from ticket", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"');
            break;
        case historyType.UserTransfer:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/user_transfer.png"" width=""16"" height=""16""\/>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("User transfer", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + ': <b>' + actionName + '<\/b>&nbsp;to&nbsp;<b>' + iconColor + '<\/b>';
            break;
        case historyType.TicketEdited:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/layout_wrench.png"" width=""16"" height=""16""\/>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Ticket subject/description edited", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"');
            break;
        case historyType.TimeWorkedEdited:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/hammer.png"" width=""16"" height=""16""\/>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Time worked of note set to", LS.Tr.TranslationEncoding.JavaScript));
            // action is entity-decoded through a textarea first: '1&amp;2' becomes '1&2'.
            @__w.Write(@"') + ':&nbsp' + $(""<textarea/>"").html(action).text();
            break;
        case historyType.TimeWorkedRemoved:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/hammer--minus.png"" width=""16"" height=""16""\/>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Time worked of note removed", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"');
            break;
        case historyType.InternalNoteAddedAndStateChanged:
            text = '<img alt="""" align=""absmiddle"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/note.gif"" width=""16"" height=""16""\/> ' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Internal note added", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + '&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("and", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + '&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("State changed to", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@"') + '&nbsp;<b class=""ticketstate"" style=""' + iconColor + ' float: none;"">' + capitalizeFirstLetter(actionName) + '<\/b>';
            break;    
        case historyType.AttachmentRemoved:
            text = '<img alt="""" align=""absbottom"" src=""");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/attachment_delete.png"" width=""16"" height=""16""\/>&nbsp;' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Attachment removed", LS.Tr.TranslationEncoding.JavaScript));
            // capitalizeFirstLetter upper-cases only the first character, and '' stays ''.
            // SelectText selects an element's contents through IE text ranges or the standard
            // Selection API. window.onerror reports every uncaught script error to the server with
            // the page URL, the message and a stack.
            @__w.Write(@"') + ':&nbsp<b>' + action + '<\/b>';
            break;
    }
    return text + ruleText;
}
                
function capitalizeFirstLetter(string) {
    return string.charAt(0).toUpperCase() + string.slice(1);
}

function SelectText(element) {
    var doc = document
        , text = doc.getElementById(element)
        , range, selection
    ;    
    if (doc.body.createTextRange) {
        range = document.body.createTextRange();
        range.moveToElementText(text);
        range.select();
    } else if (window.getSelection) {
        selection = window.getSelection();        
        range = document.createRange();
        range.selectNodeContents(text);
        selection.removeAllRanges();
        selection.addRange(range);
    }
}

$(document).on('focus', '.cleditorPopup input, .cleditorPopup textarea', function(e) {
    e.stopPropagation();
});

window.onerror = function (errorMsg, url, lineNumber, column, errorObj) {
    $.post('");
            @__w.Write(LS.General.PathPrefix());
            // The stack is errorObj.stack, or errorObj itself when it has no stack, and empty
            // without an error object. Mouse-downs on links, buttons and editor parts inside
            // DialogLoader are cancelled so they do not move focus; toolbar clicks also restore
            // the dialog's scroll position at 175, 200 and 250ms. The second htmlEncode escapes
            // '&' first, so '<a href="x">' becomes '&lt;a href=&quot;x&quot;&gt;' without double
            // encoding. It calls value.replace, so value must be a string.
            @__w.Write(@"GlobalActions.aspx?action=jserror', {error: 'Url:'+window.location.href+'\nError: ' + errorMsg + '\nStackTrace: ' +  (errorObj == undefined ? '' : (errorObj.stack == undefined ? errorObj : errorObj.stack)) });
}

$(document).on('mousedown', '#DialogLoader a, .cleditorMain div, #DialogLoader button', function(e){
    e.preventDefault();
    e.stopPropagation();
});

$(document).on('mousedown', '#DialogLoader .cleditorToolbar div', function(e){
    e.preventDefault();
    e.stopPropagation();
    var dialogtop = $('#DialogLoader').scrollTop();
    setTimeout(function() { $('#DialogLoader').scrollTop(dialogtop);}, 175);
    setTimeout(function() { $('#DialogLoader').scrollTop(dialogtop);}, 200);
    setTimeout(function() { $('#DialogLoader').scrollTop(dialogtop);}, 250);
});

                
function htmlEncode(value){
  return value
        .replace(/&/g, '&amp;')
        .replace(/""/g, '&quot;')
        .replace(/'/g, '&#39;')
        .replace(/</g, '&lt;')
        .replace(/>/g, '&gt;');
}
                
function UploadImgx(event, ui) {
    //reload iframe
    $(""#fileUploadContainer iframe"").attr(""src"", $(""#fileUploadContainer iframe"").attr(""src""));
}


function closeIframex(data) {
    if (data == ""error: no file selected"") {
        CustomAlert(""please select file"", ""Error"", ""error"");
        //reload iframe
        $(""#fileUploadContainer iframe"").attr(""src"", $(""#fileUploadContainer iframe"").attr(""src""));
        $('#fileUploadContainer iframe').contents().find('#btnOK2').css(""display"", ""none"");
    } else if (data == ""Error: during uploading script"") {
        CustomAlert(""error during uploading file"", ""Error"", ""error"");
        //reload iframe
        $(""#fileUploadContainer iframe"").attr(""src"", $(""#fileUploadContainer iframe"").attr(""src""));
        $('#fileUploadContainer iframe').contents().find('#btnOK2').css(""display"", ""none"");
    } else if (data == ""Error: filesize exeeded"") {
        CustomAlert(""Max size exceeded(standard 4MB)"", ""Error"", ""error"");
        $(""#fileUploadContainer iframe"").attr(""src"", $(""#fileUploadContainer iframe"").attr(""src""));
        $('#fileUploadContainer iframe').contents().find('#btnOK2').css(""display"", ""none"");
    }
    else {
        $('#pictureHidden').val(data);
        $('#picture').attr('src', '");
            // UploadImgx reloads the upload iframe by setting its src to itself. closeIframex
            // receives the upload page's result: the three known error strings show an alert,
            // reload the iframe and hide its #btnOK2. Anything else is the stored picture
            // reference; it goes into #pictureHidden, the preview image is reloaded and the dialog
            // closes.
            @__w.Write(LS.General.PathPrefix());
            // Two random numbers from 0 to 10000 make each preview URL differ, so the browser
            // fetches the new picture instead of a cached one.
            @__w.Write(@"configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=tempuserpic&mm=' + Math.round(Math.random() * 10000) + '&ddd=' + Math.round(Math.random() * 10000));
        $('#fileUploadContainer').dialog('close');
    }
}
                
function initFileUpload(url) {
    if($(""#fileUploadContainer"").length == 0){ 
        $(""body"").append(""<div id='fileUploadContainer'><iframe src='""+url+""' marginheight='0' marginwidth='0' frameborder='0' style='height: 200px'></iframe></div>"");
    }

    $(""#fileUploadContainer iframe"").attr(""src"", url);

    $(""#fileUploadContainer"").dialog({
        autoOpen: false,
        title: """);
            // initFileUpload creates #fileUploadContainer with its iframe only once, then points
            // the iframe at url on every call. The dialog starts closed.
            @__w.Write(LS.Tr.Do("Upload user image", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@""",
        width: ""440px"",
        close: function (event, ui) { UploadImgx(event, ui); },
        modal: true,
        draggable: false,
        buttons: {
            """);
            // OK clicks #btnOK2 inside the iframe's document and shows its #loading marker;
            // contents() can reach into the iframe only for a same-origin page.
            @__w.Write(LS.Tr.Do("Ok", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(@""": function () {
                //access iframe trick
                $('#fileUploadContainer iframe').contents().find('#btnOK2').click();
                $('#fileUploadContainer iframe').contents().find('#loading').css(""visibility"", ""visible"");
            },
            """);
            // Cancel closes the dialog, and the close handler reloads the iframe so the next
            // opening starts fresh.
            @__w.Write(LS.Tr.Do("Cancel", LS.Tr.TranslationEncoding.JavaScript));
            // The preview src gets '&ddd=' plus a random number. openFileUploadDialog hides the
            // iframe's own #btnOK2 before opening, leaving the dialog's OK as the trigger.
            // Timepicker minute and second sliders step by 5 while their handle has focus and by 1
            // after. LSTimePicker clamps the value to HH:mm on close: '25:7' becomes '23:07', an
            // empty field '12:00', and '-3:70' '00:59'.
            @__w.Write(@""": function () {
                $(this).dialog(""close"");
            }
        }
    });
                
    $('#picture').attr('src', $('#picture').attr('src') + '&ddd=' + Math.round(Math.random() * 10000));
}

function openFileUploadDialog(){
    $('#fileUploadContainer iframe').contents().find('#btnOK2').css(""display"", ""none"");
    $(""#fileUploadContainer"").dialog('open');
}

$(document).on('focusout', '.ui_tpicker_minute_slider .ui-slider-handle', function(event, ui){
    $('.ui_tpicker_minute_slider').slider({
                step: 1,
                min: 0
                });
})

$(document).on('focusin', '.ui_tpicker_minute_slider .ui-slider-handle', function(event, ui){
    $('.ui_tpicker_minute_slider ').slider({
                step: 5,
                min: 0
                });
})

$(document).on('focusout', '.ui_tpicker_second_slider .ui-slider-handle', function(event, ui){
    $('.ui_tpicker_second_slider').slider({
                step: 1,
                min: 0
                });
})

$(document).on('focusin', '.ui_tpicker_second_slider .ui-slider-handle', function(event, ui){
    $('.ui_tpicker_second_slider ').slider({
                step: 5,
                min: 0
                });
})

$.fn.LSTimePicker = function(){
    $(this).timepicker({
        timeFormat: 'HH:mm',
        stepMinute: 1,
        stepSecond: 1,
        onClose: function (dateText, inst) {
            var parts = $(this).val().split(':');
            var part1 = parts.length > 0 && parts[0] != '' ? (parseInt(parts[0]) < 0 ? '00' : (parseInt(parts[0]) > 23 ? '23' : parseInt(parts[0]))) : '12';
            var part2 = parts.length > 1 && parts[1] != '' ? (parseInt(parts[1]) < 0 ? '00' : (parseInt(parts[1]) > 59 ? '59' : parseInt(parts[1]))) : '00';
            if (parseInt(part1) < 10) part1 = '0' + parseInt(part1);
            if (parseInt(part2) < 10) part2 = '0' + parseInt(part2);
            $(this).val((part1 === '' ? '00' : part1) + ':' + (part2 === '' ? '00' : part2));
        }
    });
}

function maxFiltersError() {
    CustomAlert('");
            // The alert text is built from two label values around a fixed limit of 30.
            @__w.Write(LS.Tr.Do("Maximum amount of filter tabs reached", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(". ");
            @__w.Write(LS.Tr.Do("Maximum amount of filter tabs", LS.Tr.TranslationEncoding.JavaScript));
            // checkInputFileSizes compares each file's size in KB with window.maxFileSize and
            // lists every larger file with its size in MB: 5242880 bytes is 5120 KB, over a 4096
            // limit, and is listed as 'name (5.00MB)'. It returns '' when no file is too large or
            // no limit is set. resetFormElement clears an input by wrapping it in a temporary form
            // and resetting that form. changeCulumnNames lower-cases the header and strips a
            // leading 'hyperlink_' or 'image_': 'Image_Logo' becomes 'logo'. sortSelectOptions
            // sorts options by text and restores the selection. handleFileSelect reads the first
            // dropped file as UTF-8 text into the element and fires 'input' ('change' in IE).
            @__w.Write(@": 30.');
}

function checkInputFileSizes(inputs) {
    var filesError = '';
    if(window.maxFileSize != undefined && window.maxFileSize != '') {
        inputs.each(function() {
            var inputElement = $(this).get(0);
            if(inputElement.files)
            {           
                for(var i = 0; i < inputElement.files.length; i++) {
                    if (parseInt(inputElement.files[i].size) / 1024 > window.maxFileSize) 
                    {
                        filesError += '<li>' + inputElement.files[i].name + ' (' + (parseFloat(parseInt(inputElement.files[i].size) / 1024 / 1024).toFixed(2)) + 'MB)<\/li>';
                    }
                }
            }
        });
    
        if(filesError != """") filesError = '<ul>' + filesError + '<\/ul>';
    }
    return filesError;
}

function resetFormElement(e) {
  e.wrap('<form>').closest('form').get(0).reset();
  e.unwrap();
}
      
function initiateColorpicker(element, callback) {
	element.ColorPicker({
		color: rgb2hex(element.css('background-color')),
		onShow: function(colpkr) {
			$(colpkr).fadeIn(500);
			return false;
		},
		onHide: function(colpkr) {
			callback(colpkr);
		},
		onChange: function(hsb, hex, rgb) {
			element.css('background-color', '#' + hex);
			element.css('color', '#' + hex);
		},
        onBeforeShow: function () {
		    $("".colorpicker"").hide();
	    }

	});
}

function changeCulumnNames(table) {
    //change header name of custom hyperlinks
    $(""#"" + table + "" thead tr th"").each(function() {
        if ($(this).text().toLowerCase().indexOf(""hyperlink_"") == 0) {
            var headerName = $(this).text().toLowerCase();
            var newHeaderName = headerName.replace(""hyperlink_"", """");
            $(this).text(newHeaderName);
        }
    });
    //change header name of custom images
    $(""#"" + table + "" thead tr th"").each(function() {
        if ($(this).text().toLowerCase().indexOf(""image_"") == 0) {
            var headerName = $(this).text().toLowerCase();
            var newHeaderName = headerName.replace(""image_"", """");
            $(this).text(newHeaderName);
        }
    });
}

function sortSelectOptions(selectElement) {
    var my_options = selectElement.find('option');
    var selected = selectElement.val();

    my_options.sort(function(a,b) {
        if (a.text > b.text) return 1;
        if (a.text < b.text) return -1;
        return 0
    })

    selectElement.empty().append(my_options);
    selectElement.val(selected);
}
      

//fileDrop
function handleFileSelect(evt, element) {
    evt.preventDefault();

    var files = evt.dataTransfer.files; // FileList object.
    if (files.length > 0) {
        var reader = new FileReader();  
        reader.onload = function(event) {            
            var dropElement = element;
            dropElement.value = event.target.result;
          
            var eventTrigger = ""input""
            if($.browser.msie){
                eventTrigger = ""change""
            }
            
            $(dropElement).trigger(eventTrigger);
        }        
        reader.readAsText(files[0],""UTF-8"");
    }
}

function handleDragOver(evt) {
    evt.stopPropagation();
    evt.preventDefault();
    evt.dataTransfer.dropEffect = 'copy'; // Explicitly show this is a copy.
}

function initiateFileDrop(element) {
    if(!$.browser.msie || ($.browser.msie && parseInt($.browser.version) > 8)){
        var dropZone = element[0];
        dropZone.addEventListener('dragover', handleDragOver, false);
        dropZone.addEventListener('drop', function(evt){
            handleFileSelect(evt, dropZone) 
        }, false);

        window.addEventListener(""dragover"",function(e){
            e = e || event;
            e.preventDefault();
        },false);

        window.addEventListener(""drop"",function(e){
            e = e || event;
            e.preventDefault();
        },false);
    }
}
      

//Start unlock ralvorix
      
var apiKey = ""YOUR_API_KEY"";
var activationUrl;
var unlocked = false;

function unlockRalvorix(isUnlocked, iconElement){
    if(isUnlocked){
        iconElement.attr('src', '");
            // initiateFileDrop, for browsers other than IE 8 and older, also cancels dragover and
            // drop on the window, so a file dropped next to the zone is not opened by the browser.
            // unlockRalvorix shows the valid icon and empties .errorBlock when isUnlocked is
            // truthy.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/Unlock_Icon_Valid.png');
        var submitBtn = $('#btnSubmitKey');
        $('.errorBlock').html('');
    }else{
        iconElement.attr('src', '");
            // Invalid icon; the error block is left as it is.
            @__w.Write(LS.General.PathPrefix());
            // initiateUnlockArea takes the icon and error block from the nearest enclosing div and
            // enables file drop, so a key file can be dropped in. On each input, check(value)
            // decides the outcome: valid calls validCall and resets the .keyArea colours, invalid
            // calls invalidCallback and turns them red. checkIsValidLicense rejects an empty key
            // without asking the server; otherwise it asks the server and colours .keyArea the
            // same way. isValidLicense stores ReturnValue as activationUrl ('' when absent) and
            // sets unlocked.
            @__w.Write(@"images/Unlock_Icon_Invalid.png');
        var submitBtn = $('#btnSubmitKey');
    }
}

function initiateUnlockArea(areaElement, check, validCall, invalidCallback){
    var container = areaElement.parents(""div"").first();
    var unlockIcon = container.find("".unlockIcon"");
    var errorBlock = container.find("".errorBlock"");

    initiateFileDrop(areaElement);

    $(areaElement).on('input', function(e) {
        var value = areaElement.val();
        errorBlock.empty()
        var valid = check(value);
        
        if(valid){
            if(validCall) validCall();
            $('.keyArea').closest('fieldset').css('border-color', '#d5d7d7');
            $('.keyArea').css('color', 'inherit');
        }else{
            if(invalidCallback) invalidCallback();
            $('.keyArea').closest('fieldset').css('border-color', '#ff0000');
            $('.keyArea').css('color', '#ff0000');
        }

        unlockRalvorix(valid, unlockIcon);
    });

    if($.browser.msie){
        $(areaElement).on('change', function(e) {
            errorBlock.empty()
            var licenseKey = areaElement.val();
            unlockRalvorix(licenseKey, validCall, invalidCallback)
        });

        $(areaElement).on('paste', function(e) {
            errorBlock.empty()
            //dirty fix with delay to get paste data for older browsers
            setTimeout(function(e) {
                    var licenseKey = areaElement.val();
                    unlockRalvorix(licenseKey, validCall, invalidCallback)
            }, 0);
        });
    }
}

function checkIsValidLicense(license, errorBlock){
    if(license == ''){
        errorBlock.html('Trial or license key is required.');
        return false;
    }    

    var returnObject = getIsValidLicense(license);
    if(!returnObject.Error){
        errorBlock.html('');
        $('.keyArea').closest('fieldset').css('border-color', '#d5d7d7');
        $('.keyArea').css('color', 'inherit');
        return true; 
    } else{
        errorBlock.html('Invalid key.');
        $('.keyArea').closest('fieldset').css('border-color', '#ff0000');
        $('.keyArea').css('color', '#ff0000');
        return false; 
    }
}

function isValidLicense(license){
    var returnObject = getIsValidLicense(license);
    if(returnObject.ReturnValue){
        activationUrl = returnObject.ReturnValue;
    }else{
        activationUrl = """";
    }

    unlocked = !returnObject.Error;

    return !returnObject.Error;
}

function getIsValidLicense(license){
    var returnObject;
    $.ajax({
        type: 'POST',
        url: '");
            // async: false blocks until the reply arrives, so returnObject is set before the
            // function returns. If the request fails, returnObject is still undefined when it is
            // returned.
            @__w.Write(LS.General.PathPrefix());
            // The key is URI-encoded into the query string and so also travels in the URL.
            @__w.Write(@"licenseActions.aspx?action=isvalidlicense&license=' + encodeURIComponent(license),
        success: function (result) {
            returnObject = JSON.parse(result);
        },
        async: false,
        cache: false,
    });
    return returnObject;
}

function getIsLicenseFilledIn(){
    var isLicenseFilledIn;
    $.ajax({
    url: '");
            // A GET with cache: false, so jQuery adds a timestamp parameter and each call reaches
            // the server. Like getIsValidLicense, it blocks until the reply arrives.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"licenseActions.aspx?action=islicensefilledin',
    success: function (result) {
        isLicenseFilledIn = JSON.parse(result);
    },
    async: false,
    cache: false,
    });
    
    //unless false is explicitly returned the popup should not be shown, this prevents server errors from showing the popup
    return isLicenseFilledIn != false;
}
      
function saveLicense(license){
    var returnObject;

    $.ajax({
        type: 'POST',
        url: '");
            // saveLicense posts the key the same way and returns the parsed reply, or undefined if
            // the request fails.
            @__w.Write(LS.General.PathPrefix());
            // isValidEmail tests the lower-cased text against a local@domain pattern whose domain
            // is a bracketed IPv4 address or dotted labels ending in two or more letters.
            // checkIsEmail reports an empty value as required, and otherwise shows or clears the
            // invalid message. validateLicenseOnChange re-checks the key on every input event for
            // the selector. The prefilter adds the page's __RequestVerificationToken to jQuery
            // POSTs when the page has one. String data gets '&__RequestVerificationToken=…' unless
            // the token is already there, dropping a leading '&' when the data was empty. FormData
            // gets an appended field, missing data becomes just the token, and any other type is
            // only logged.
            @__w.Write(@"licenseActions.aspx?action=savelicense&license=' + encodeURIComponent(license),
        success: function (result) {
            returnObject = JSON.parse(result);
        },
        async: false,
        cache: false,
    });

    return returnObject;
}

function isValidEmail(email) {
    var re = /^(([^<>()\[\]\\.,;:\s@""]+(\.[^<>()\[\]\\.,;:\s@""]+)*)|("".+""))@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\])|(([a-zA-Z\-0-9]+\.)+[a-zA-Z]{2,}))$/;
    return re.test(String(email).toLowerCase());
}

function checkIsEmail(email, errorBlock){
    var success = isValidEmail(email);
    if(email == ''){
        errorBlock.html('Email is required');
        return false;
    }

    if(success){
        errorBlock.empty();
    } else{
        errorBlock.html('This is an invalid email address.');
    }
    return success;
}

function openActivationTab(url){
    if (url) {
        window.open(url, '_blank');
    }
}

function validateLicenseOnChange(selector){
    $(document).on('input', selector, function (e) {
        var license = $(this).val();
        isValidLicense(license);
    });

    if ($.browser.msie) {
        $(document).on('change', selector, function (e) {
            var license = $(this).val();
            isValidLicense(license);
        });

        $(document).on('paste', selector, function (e) {
            //dirty fix with delay to get paste data for older browsers
            setTimeout(function (e) {
                var license = $(selector).val();
                isValidLicense(license);
            }, 0);
        });
    }
}
      
//End unlock Ralvorix
      
$.ajaxPrefilter(function (options, originalOptions, jqXHR) {
    if (options.type.toLowerCase() == 'post') {
      var verificationToken = $('input[name=""__RequestVerificationToken""]').val();
      if (verificationToken) {
        var dataType = Object.prototype.toString.call(options.data).toLowerCase();
        if(dataType === '[object string]') {
            if(options.data.indexOf('__RequestVerificationToken=') === -1) {
                options.data += '&__RequestVerificationToken=' + encodeURIComponent(verificationToken);
                if (options.data.charAt(0) == '&') {
                    options.data = options.data.substr(1);
                }
            }
        }
        else if(dataType === '[object formdata]') {
            options.data.append('__RequestVerificationToken', verificationToken);
        }
        else if(dataType === '[object undefined]') {
            options.data = '__RequestVerificationToken=' + encodeURIComponent(verificationToken);
        }
        else {
            console.info(dataType);
        }
      }
    }
});
");
        }
        
        /// <summary>
        /// Setup order: base setup first, then script-output settings and the render delegate, then
        /// the file dependencies, then request validation.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Without this call no render delegate is installed, and since the page has no child
            // controls it would write none of the script.
            this.@__BuildControlTree(this);
            // Adds the dependency object built in the constructor to this response's file
            // dependencies.
            this.AddWrappedFileDependencies(js_ralvorix_js_aspx.__fileDependencies);
            // Turns on request validation for form, query string and cookie values; they are
            // checked when they are read.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Fixed value that the page framework receives as this page type's hash code.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -4270321;
        }
        
        /// <summary>
        /// Delegates to Page.ProcessRequest, which runs the page lifecycle above and renders the
        /// script.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
