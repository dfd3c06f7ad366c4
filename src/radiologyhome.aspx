<%@ Page Language="C#" AutoEventWireup="false" Inherits="RD_RadiologyHome" %>
<!DOCTYPE html>
<html>
<head>
    <title>Radiology</title>
    <style>
        body { font-family: sans-serif; font-size: 12px; }
        #divMachines { float: left; width: 15%; }
        #divSchedule { float: left; width: 65%; }
        #divRight { float: left; width: 18%; margin-left: 2%; }
        .divDocOuter { float: left; box-sizing: border-box; padding: 0 2px; }
        .DoctorHead { font-weight: bold; background: #d0d0d0; padding: 6px 4px; white-space: nowrap; overflow: hidden; }
        .WCPer { height: 13px; padding: 6px 4px; border: 1px solid #fff; overflow: hidden; }
        .gray { background: #e8e8e8; }
        .app { background: #a8d8a8; }
        .appblock { background: #f0a8a8; }
        .blue { background: #a8c8f0; }
        .Values { font-size: 1.4em; margin: 0 0 8px; }
        .Label, .AppStatus { font-size: 1em; margin: 4px 0; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <div id="divMachines">
            <asp:CheckBox ID="chkSelectAllMachines" runat="server" Text="All machines" />
            <asp:GridView ID="grdMachines" runat="server" AutoGenerateColumns="false" ShowHeader="false" GridLines="None">
                <Columns>
                    <asp:TemplateField>
                        <ItemTemplate><input type="checkbox" class="chkMachine" value='<%# Eval("MachineCode") %>' /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="MachineName" />
                </Columns>
            </asp:GridView>
        </div>
        <div id="divSchedule">
            <p>
                <button type="button" id="btnPrevDay">&lt;</button> <span id="lblDay"></span> <button type="button" id="btnNextDay">&gt;</button>
                <button type="button" id="btnPrevPage">Previous machines</button> <button type="button" id="btnNextPage">Next machines</button>
            </p>
            <div id="divMainData"></div>
        </div>
        <div id="divRight"></div>
        <asp:HiddenField ID="hidCurDay" runat="server" />
    </form>
    <script>
        (function () {
            var day = document.getElementById('hidCurDay'), all = document.getElementById('chkSelectAllMachines'), page = 0;
            var boxes = document.querySelectorAll('.chkMachine');

            function load() {
                var codes = [].filter.call(boxes, function (b) { return b.checked; }).map(function (b) { return b.value; });
                document.getElementById('lblDay').textContent = day.value;
                var xhr = new XMLHttpRequest();
                xhr.open('POST', 'radiologyhome.aspx/FillMachineSchedule_New');
                xhr.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
                xhr.onload = function () {
                    var d = null;
                    try { d = JSON.parse(xhr.responseText).d; } catch (e) { }
                    document.getElementById('divMainData').innerHTML = d ? d.MainData : 'No Schedule';
                    document.getElementById('divRight').innerHTML = d ? d.RightData : '';
                };
                xhr.send(JSON.stringify({ paramData: { Date: day.value, Machines: ',' + codes.join(','), Page: String(page), DisplayCount: '7' } }));
            }

            function moveDay(days) {
                var p = day.value.split('/'), d = new Date(p[2], p[1] - 1, +p[0] + days);
                day.value = ('0' + d.getDate()).slice(-2) + '/' + ('0' + (d.getMonth() + 1)).slice(-2) + '/' + d.getFullYear();
                page = 0;
                load();
            }

            function movePage(step) {
                var count = document.getElementById('txtPageCount');
                if (page + step >= 0 && count && page + step <= +count.value) {
                    page += step;
                    load();
                }
            }

            [].forEach.call(boxes, function (b) { b.checked = all.checked; b.onchange = load; });
            all.onchange = function () {
                [].forEach.call(boxes, function (b) { b.checked = all.checked; });
                load();
            };
            document.getElementById('btnPrevDay').onclick = function () { moveDay(-1); };
            document.getElementById('btnNextDay').onclick = function () { moveDay(1); };
            document.getElementById('btnPrevPage').onclick = function () { movePage(-1); };
            document.getElementById('btnNextPage').onclick = function () { movePage(1); };
            load();
        })();
    </script>
</body>
</html>
