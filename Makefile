# The Bing site's stand-in listens here; the program reaches it as its HTTP proxy.
PORT ?= 8642
REGISTRY = $(HOME)/.mono/registry/CurrentUser

.PHONY: build run test

stubs/libuser32.so: stubs/user32.c
	gcc -shared -fPIC -o $@ $<

build: stubs/libuser32.so
	dotnet build src

# Windows always has the Run key, and the settings window opens it without creating it.
run: build
	mkdir -p $(REGISTRY)/software/microsoft/windows/currentversion/run
	python3 stubs/bing.py $(PORT) stubs/images & BING=$$!; sleep 1; \
	http_proxy=http://127.0.0.1:$(PORT) LD_LIBRARY_PATH=stubs mono src/bin/Debug/net48/Bingrounder.exe; \
	kill $$BING

test: stubs/libuser32.so
	LD_LIBRARY_PATH=$(CURDIR)/stubs xvfb-run -a dotnet test tests
