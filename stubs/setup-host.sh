#!/usr/bin/env bash
# Host setup for running the program under Mono (run as root, once): the registry keys that
# Windows always has, which the program reads at start (Mono keeps the registry in files).
set -e
csharp -e 'Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall").Close();'
csharp -e 'Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths").Close();'
