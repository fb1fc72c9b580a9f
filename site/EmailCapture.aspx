<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" ValidateRequest="false" Inherits="EmailCapture" %>

<style type="text/css">
#emailCaptureOverlay {
    /* For Internet Explorer*/
    background: rgb(127, 127, 127);
    background: rgb(0,0,0,0.7);
    position: fixed;
    top: 0;
    left: 0;
    height: 100%;
    width: 100%;
    display: flex;
    align-items: center;
    justify-content: center;
    z-index: 999999;
    color: #555555;
    font-weight: 200;
    line-height: normal;
    font-size: 16px;
}
#emailCaptureModal {
    background: #f4f4f4;
    border-radius: 4px;
    width: 750px;
    min-height: 450px;
    font-family: 'Segoe UI', Tahoma, Geneva, Verdana, sans-serif;
    padding: 30px;
    box-sizing: border-box;
    position: relative;
}

#emailCaptureModal input,
#emailCaptureModal textarea {
    outline: 0;
}

.screen > div:not(#footerContainer_screen1):not(.emailCaptureHeader),
#submitKey_update {
    display: flex;
    justify-content: center;
    margin-top: 50px;
}

.screen > div:not(.emailCaptureHeader):not(#footerContainer_screen1),
#submitKey_update {
    margin: 25px auto 0;
}
.emailCaptureHeader {
    display: flex;
    justify-content: center;
}
.emailCaptureHeader span {
    font-size: 24px;
    font-weight: normal;
}
#emailCaptureModal_screen1 fieldset {
    border: 1px solid #d5d7d7;
    border-radius: 4px;
    width: 100%;
    font-size: 0.8em;
    padding: 15px;
}
#emailCaptureModal_screen2 fieldset,
#submitKey_update fieldset {
    border: 1px solid #d5d7d7;
    border-radius: 4px;
    font-size: 0.8em;
    padding: 0px;
}
#emailCaptureOverlay fieldset legend {
    width: auto;
    margin-left: auto;
    margin-right: auto;
}
#emailCaptureOverlay fieldset > span,
#footerContainer_screen1 span{
    text-align: center;
    display: block;
}
#emailCaptureOverlay fieldset input:not([type="checkbox"]),
#emailCaptureOverlay fieldset .orangeBtn,
#btnSubmitKey,
#btnSubmitKey_update {
    display: block;
    margin: 15px auto;
    text-align: center;
    width: 50%;
}
#btnContinue {
    display: block;
    margin: 15px auto;
    height: 30px;
    text-align: center;
    width: 50%;
}
#emailSubmitContainer_screen2 fieldset label {
    display: block;
    margin: 15px auto;
    height: 30px;
    text-align: center;
    min-width: 70%;
}
#newsletterContainer {
    display: flex;
    justify-content: center;
    margin-top: 10px;
    /*font-weight: 700;*/
}


#footerContainer_screen1 {
    font-size: 0.8em;
    display: block;
    margin-top: 40px;
}

.stylishEmailCaptureOverlay {
    border: 1px solid rgb(175, 175, 175);
    border-radius: 4px;
    padding: 2px 7px;
    box-sizing: border-box;
}
::placeholder {
    color: #d5d7d7;
    opacity: 1; /* Firefox */
}
:-ms-input-placeholder { /* Internet Explorer 10-11 */
   color: #d5d7d7;
}
::-ms-input-placeholder { /* Microsoft Edge */
   color: #d5d7d7;
}
/*BEGIN specific styling 2nd screen/container*/ 
#emailSubmitContainer_screen2 fieldset label {
    background-color: #ffffff;
}
#unlockContainer {
    display: flex;
    justify-content: center;
    flex-direction: column;
    font-size: 18px;
    margin: 30px 0;
}
#unlockContainer label.stylishEmailCaptureOverlay {
    padding: 0;
}
#emailSubmitContainer_screen2 fieldset {
    margin-bottom: 10px;
    padding-top: 23px;
}
.httpsColoring {
    color: #8cb54b;
}
/*END specific styling 2nd screen/container*/
/*BEGIN specific styling 3rd screen/container*/
#emailSubmitContainer_screen3 {
    width: 605px;
}
#emailSubmitContainer_screen3,
#submitKey_update {
    flex-direction: column;
}
#emailSubmitContainer_screen3 > span,
#submitKey_update > span{ 
    text-align: center;
    font-size: 0.8em;
}
#emailSubmitContainer_screen3 fieldset {
    margin-bottom: 10px;
    box-sizing:border-box;
}
#submitKey_update fieldset {
    margin-top: 50px;
    margin-bottom: 10px;
    background-color: #ffffff;
    
}
#emailSubmitContainer_screen3 textarea,
#submitKey_update textarea {
    resize: none;
    border: none;
    width: 100%;
    box-sizing:border-box; 
    padding: 6px;
}
#btnSubmitKey,
#btnSubmitKey_update {
    margin-top: 15px;
}
#emailCaptureModal textarea {
    border: none;
    width: 600px;
    height: 160px;
}
#emailSubmitContainer_screen3 fieldset {
    width: 600px;
}
/*END specific styling 3rd screen/container*/
.unlockIcon {
    margin: 0 3px 3px 3px;
    width: 16px;
}

.orangeBtn{
    background-color: #ff8a00;
    color: #ffffff;
    border-color: #ff8a00;
    cursor: pointer;
    display: inline-block;
    padding: 8px 20px;
    line-height: 14px;
    border: solid 2px #F4F4F4 !important;
}
.orangeBtn:hover {
    background: #ff9911;
    transition: all .5s;
    text-decoration: none;
}

.disabledBtn {
    background: #ffad4d;
    border-color: #ffb55d;
}

.invalidInput {
    border: 1px solid #ff937f;
    box-shadow: 1px 1px 2px rgb(249, 161, 161);
}

.errorBlock {
    color: #ff0000;
    text-align: center;
    height: 18px;
    width: 100%;
    font-weight: 300;
}

#btnKeyRequest {
    border-radius: 4px;
    text-align: center;
    font-size: 14px;
    font-weight: 500;
    padding: 8px 20px;
    text-shadow: none;
    background: #f4f4f4 !important;
    border: solid 2px #ff8a00 !important;
    color: #ff8a00 !important;
}
#btnKeyRequest:hover {
    background: #fceede !important;
}
#keyRequestHighlight {
    color: #FFF !important;
    border-radius: 4px;
    text-align: center;
    font-size: 14px;
    font-weight: 500;
    text-decoration: none;
    background: #ff8a00;
    width: auto;
    padding: 8px 20px;
    text-shadow: none;
    margin: 1px;
}
#keyRequestHighlight:hover {
    background: #ff9911;
    transition: all .5s;
    text-decoration: none;
}
#keyRequestLink, #maillink {
    color: #FF6600;
    text-decoration: underline;
    font-weight: 500;
}
#keyRequestLink:hover, #maillink:hover {
    color: #ff8a00;
}

</style>
<script type="text/javascript">
    var licenseIsFilledIn = true;

    var hasRights = '<%= LS.User.Current().IsInRole(LS.Enums.Permission.LicenseManagement) %>';

    $(document).ready(function () {
        licenseIsFilledIn = getIsLicenseFilledIn();
        if (hasRights == 'False' && !licenseIsFilledIn) {
            $("#emailCaptureOverlay").show();
            $('#emailCaptureModal_screen2').hide();
            $('#btnSubmitKey').hide();
            $('.errorBlock').hide();
            $('.errorBlock').next().hide();
            $('#emailSubmitContainer_screen4').show();
            $('#emailCaptureModal_screen4').show();
            $("#emailCaptureModal").css({ "min-height": "300px" });
            $("#emailCaptureOverlay").show();
            if (typeof isFirstRun !== 'undefined' && isFirstRun) {
                $('#firstrunOverlay').hide();
            }
        } else {
            if (!licenseIsFilledIn) {
                $("#emailCaptureOverlay").show();
                if (typeof isFirstRun !== 'undefined' && isFirstRun) {
                    $('#firstrunOverlay').hide();
                }
                if (!doesConnectionExist()) {
                    $('#emailSubmitContainer_screen2').show();
                    $('#emailSubmitContainer_screen1').hide();
                }
                initiateUnlockArea($('#keyArea'), isValidLicense);
            }
            else if (typeof isFirstRun !== 'undefined' && isFirstRun) {
                $('#firstrunOverlay').show();
            }
        }

        //dirty fix for jquery ui focus stealing bug
        if (window.jQuery && window.jQuery.ui.dialog) {
            setTimeout(function() {
                $(document).unbind("focusin.dialog");
            }, 500);
        }
    });

    $(document).on('click', '.submitKey', function(e) {
        // if valid license, remove overlay
        var license = $(this).parent().find('.keyArea').val();
        var container = $(this).parents("div").first();
        var errorBlock = container.find(".errorBlock");

        if (unlocked) {
            openActivationTab(activationUrl);
        }

        var valid = checkIsValidLicense(license, errorBlock);

        if (valid) {
            saveLicense(license);

            //Open tab when activationUrl is available

            $("#emailCaptureOverlay").remove();
            licenseIsFilledIn = true;

            if (typeof isFirstRun !== 'undefined' && isFirstRun) {
                location.reload();
            }
        }
        else {
            $(this).parent().find('fieldset').css('border-color', '#ff0000');
            $(this).parent().find('.keyArea').css('color', '#ff0000');
        }
    });

    $(document).on('click', '#btnContinue', function (e) {
        // remove overlay and continue the first run wizard
        $("#emailCaptureOverlay").remove();
        if (typeof isFirstRun !== 'undefined' && isFirstRun) {
            location.reload();
        }
    });

    $(document).on('click', '#btnBackToLoginKey', function (e) {
        location.href = "<%=LS.General.PathPrefix()%>login.aspx?lo=1";
    });

    $(document).on('paste', '#keyArea', function () {
        $('.errorBlock').html('');
    });

    function doesConnectionExist() {
        var url = "https://unlock-service.example/ls-instances/unlock";
        var success = false;
        $.ajax({
            type: 'GET',
            url: url,
            complete: function (response) {
                if (response.status != 503 && response.status != 0){ success = true;}
            },
            async: false
        });
        return success;
    }
</script>

<div id="emailCaptureOverlay" style="display: none;">
    <div id="emailCaptureModal">
        <div id="emailCaptureModal_screen2" class="screen">
            <div class="emailCaptureHeader">
                <span>Unlock Your Installation</span>
            </div>
            <div>
                <div style="text-align: center; color: grey;">
                    <span id="keyRequired">A trial or license key is required to unlock your installation.</span><br />
                    Copy-paste or drag-and-drop your key below.
                </div>
            </div>
            <div>
                <div style="text-align: center; color: grey;">
                    Don't have a key? <a href="https://www.vendor.example/first-run-unlock/?data=<%:Querystring %>" target="_blank" id="keyRequestLink">Request a trial key</a> or contact <a href="mailto:sales@vendor.example?subject=Unlock%20Ralvorix%20Installation%20-%20Key%20Request" id="maillink">sales@vendor.example</a>.
                </div>
            </div>
            <div id="emailSubmitContainer_screen3">
                <div style="padding-top:15px;">
                    <div align="center"><img src="<%=LS.General.PathPrefix()%>images/Unlock_icon.png" class="unlockIcon" /></div>
                    <fieldset>                        
                        <textarea id="keyArea" rows="10" class="keyArea" spellcheck="false"></textarea>
                        <%=LS.General.GetCsrfHtml() %>
                    </fieldset>
                </div>
            </div>
        </div>
        <div class="errorBlock">
            <div style="text-align: center; color: #ff0000; font-weight: 400; margin-bottom: 10px; height: 45px;">
            </div>
        </div>
        <div id="btnSubmitKey" class="stylishEmailCaptureOverlay orangeBtn submitKey">Continue</div>
        <div id="emailCaptureModal_screen4" class="screen" style="display: none;">
            <div class="emailThankHeader emailThankTop">
                <span style="text-align: center;">No license key found. <br /> Please contact your system administrator <br />to unlock your installation.</span>
            </div>
            
            <div id="btnBackToLoginKey" class="stylishEmailCaptureOverlay orangeBtn submitKey"><span>Return to the Login screen</span></div>
        </div>
    </div>
</div>
