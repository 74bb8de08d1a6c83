#!/bin/sh
# Installs what the build and the runs need from Debian's packages: Mono with Windows Forms,
# System.Web.Services and Mono.Data.Sqlite, libgdiplus, Xvfb, CUPS with its PDF printer, and
# pdftotext (poppler-utils), which the print test reads the pages back with.
set -e
export DEBIAN_FRONTEND=noninteractive
apt-get update -q
apt-get install -y -q mono-complete libmono-sqlite4.0-cil libsqlite3-0 libgdiplus \
    xvfb xauth cups cups-client printer-driver-cups-pdf poppler-utils
