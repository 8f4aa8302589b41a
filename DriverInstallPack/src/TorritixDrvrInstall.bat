@echo off
rem Installs the drivers of this pack: each line below this header runs DPInst over one
rem operating system folder under Drivers, from the DPInst folder that fits this system.
cd /d "%~dp0DPInst\32Bit"
if /i "%PROCESSOR_ARCHITECTURE%"=="AMD64" cd /d "%~dp0DPInst\64Bit"
if /i "%PROCESSOR_ARCHITEW6432%"=="AMD64" cd /d "%~dp0DPInst\64Bit"
