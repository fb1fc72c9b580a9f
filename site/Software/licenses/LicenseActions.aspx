<%@ Page Language="C#" Inherits="Software_licenses_LicenseActions" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
