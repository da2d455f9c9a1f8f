<%@ Application Inherits="CellSupervisor.Global" Language="C#" %>
