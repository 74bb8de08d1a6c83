#!/bin/sh
# Starts CUPS with its PDF printer, named PDF, the device the print job prints on.
# The pages land as PDF files in /var/spool/cups-pdf/ (one folder per user).
set -e
if ! lpstat -r 2>/dev/null | grep -q "is running"; then
    (cupsd || /usr/sbin/cupsd) 2>/dev/null
    for i in 1 2 3 4 5 6 7 8 9 10; do lpstat -r 2>/dev/null | grep -q "is running" && break; sleep 1; done
fi
ppd=$(find /usr/share/ppd /usr/share/cups/model -iname 'CUPS-PDF*.ppd' 2>/dev/null | head -n 1)
lpadmin -p PDF -E -v cups-pdf:/ ${ppd:+-P "$ppd"}
lpadmin -d PDF
lpstat -p PDF
