<%@ Page Language="C#" Inherits="Software_licenses_data" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
