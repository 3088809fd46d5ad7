@echo off
rem wait.bat <processId> <applicationId>
rem Waits until the process with the given ID has exited, then starts the post-exit processor,
rem which resumes the paused update activation of the application.
:loop
tasklist /FI "PID eq %1" 2>NUL | find "%1" >NUL
if not errorlevel 1 (
  timeout /t 1 /nobreak >NUL
  goto loop
)
start "" SidekickPCPostExitProcessor.exe %2
