<%@ Page AutoEventWireup="true" Inherits="Totalreport" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false"%>
