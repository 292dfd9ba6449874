#!/usr/bin/env bash
# Host setup for running the program under Mono (run as root, once). Mono keeps the registry in
# files; this makes the keys Windows always has, which the program reads at start, and registers
# the stand-ins of stubs/ the way their installers would: Skype under Uninstall (DisplayName),
# outlook.exe under App Paths; and it makes a PDF printer the default printer.
set -e
csharp -e 'Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\Skype").SetValue("DisplayName", "Skype");'
csharp -e 'Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\outlook.exe").Close();'
# The PDF printer (cups-pdf, into ~/PDF) stands in for the printer that envelopes are printed on.
lpstat -r 2>/dev/null | grep -q "scheduler is running" || cupsd
for i in $(seq 40); do lpstat -r 2>/dev/null | grep -q "scheduler is running" && break; sleep 0.25; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd -E
lpadmin -d PDF
