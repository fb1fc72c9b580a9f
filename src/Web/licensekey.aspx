<%@ Page EnableEventValidation="False" Debug="true" Language="C#"
    ResponseEncoding="utf-8" Inherits="System.Web.UI.Page" ValidateRequest="false" %>

<%@Import Namespace="LS" %>
<div id="firstrunLicensekey" class="firstrunTopic">
    <h3>Unlock your Ralvorix!</h3>
    <div id="firstrunLicensekeyText">
        <p>
            In order to enable scanning, you need to unlock your installation with a free or full license. By default you'll get a free for 30-day evaluation license.
        </p>
    </div>
    <div class="firstrunLicenseInput">
        <table>
            <tr>
                <td style="max-width: 250px;">
                    <table>
                        <tr>
                            <td><label>Company name *</label></td>
                        </tr>
                        <tr>
                            <td>
                                <input id="txtCompany" name="txtCompany" type="text" value="" class="stylish required"/>
                            </td>
                        </tr>
                        <tr>
                            <td><label>Contact name *</label></td>
                        </tr>
                        <tr>
                            <td>
                                <input id="txtPerson" name="txtPerson" type="text" value="" class="stylish required"/>
                            </td>  
                        </tr>
                        <tr>
                            <td><label>Contact email *</label></td>
                        </tr>
                        <tr>
                            <td>
                                <input id="txtEMail" name="txtEMail" type="text" value="" class="stylish required"/>
                            </td>
                        </tr>
                        <tr>
                            <td><label>Contact phone</label></td>
                        </tr>
                        <tr>
                            <td>
                                <input id="txtPhone" name="txtPhone" type="text" value="" class="stylish"/>
                            </td>
                        </tr>
                        <tr>
                            <td><label>Password *</label></td>
                        </tr>
                        <tr>
                            <td>
                                <input id="txtPassword" name="txtPassword" value="" type="password" class="stylish required"/>
                            </td>
                        </tr>
                        <tr>
                            <td><label>Confirm password *</label></td>
                        </tr>
                        <tr>
                            <td>
                                <input id="txtConfirmPassword" name="txtConfirmPassword" value="" type="password" class="stylish required"/>
                            </td>
                        </tr>
                    </table>
                </td>
                <td>
                    <table>
                        <tr>
                            <td>
                                <img class="infoType cursorPointer popup" src="<%=General.PathPrefix() %>images/serialcode16.png" width="16" height="16" align="absmiddle" title src="images/unknown16.png" rel="i||Ralvorix License Key"/>

                                <label>License key</label>

                                <div class="shade_element popupAlert">Ralvorix License Key</div>
                            </td>
                        </tr>
                        <tr>
                            <td>
                                <textarea id="txtLicenseKey" class="stylish" name="txtLicenseKey"></textarea>
                            </td>
                        </tr>
                    </table>
                </td>
            </tr>
        </table>
    </div>
</div>
